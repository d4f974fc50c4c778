/*
 * Animates the end-scene map. A coroutine fires ship animation triggers one after another. A
 * repeating timer spawns random prefabs under randomly chosen child points of a holder object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MapAnimation
{
    public class MapAnimationController : MonoBehaviour
    {
        List<Transform> spawnPointList;
        public GameObject spawnPointHolder;

        public Transform parent;

        public List<GameObject> prefabList;

        private void Awake()
        {
            // The list is created in Awake so it exists before Start fills it.
            spawnPointList = new List<Transform>();
        }

        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(ShipMovement());
            for (int i = 0; i < spawnPointHolder.transform.childCount; i++)
            {
                spawnPointList.Add(spawnPointHolder.transform.GetChild(i).transform);
            }
            // The first spawn comes 2 seconds after Start, then one spawn every second. By then
            // spawnPointList has been filled by the loop above.
            InvokeRepeating("AnimationRoutine", 2, 1);
        }        

        public List<Animator> shipAnimList;
        /// <summary>
        /// Trigger names are hashed once here rather than on every SetTrigger call.
        /// </summary>
        int UPDOWN = Animator.StringToHash("UpDown");
        int RIGHT_LEFT = Animator.StringToHash("RightToLeft");
        int RANDOM = Animator.StringToHash("RandomPlace");

        void AnimationRoutine()
        {
            // Random.Range with ints excludes the maximum, so the index stays within 0..Count-1.
            // An empty prefabList would throw.
            SpawnObject(prefabList[Random.Range(0, prefabList.Count)]);
        }

        void SpawnObject(GameObject spawnPrefab)
        {
            int rand = Random.Range(0, spawnPointList.Count);
            // The object is parented to the chosen spawn point, and its scale is then reset to 1
            // in that parent's local space.
            GameObject spawnObject = Instantiate(spawnPrefab, spawnPointList[rand].position, Quaternion.identity, spawnPointList[rand].transform);            
            spawnObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        IEnumerator ShipMovement()
        {
            // shipAnimList needs at least three animators: indexes 0, 1 and 2 are each triggered
            // in turn.
            shipAnimList[0].SetTrigger(UPDOWN);

            yield return Waitings.WAIT_FIVE;

            shipAnimList[1].SetTrigger(RIGHT_LEFT);

            yield return Waitings.WAIT_TEN;

            shipAnimList[2].SetTrigger(RANDOM);

            yield break;
        }
    }
}
