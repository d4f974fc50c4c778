/*
 * Handles the ball hitting the stumps. ColisionDetection watches for the ball touching the stumps,
 * tells StampController to break them, and then nudges the ball. StampController plays the hit
 * sound and break animations and frees the bails so physics scatters them. ResetStamp later
 * restores the bail poses cached in Awake. Start spawns one randomly chosen stump model, and its
 * index also selects the hit sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColisionDetection : MonoBehaviour {
    public StampController stampController;
    void OnCollisionEnter(Collision col) {
        if (col.collider.GetComponent<Ball>()!=null) {
            // Fires on every ball contact, whether or not the stumps are already broken.
            StartCoroutine(breakStampRoutine(col.collider));
        }
    }

    IEnumerator breakStampRoutine(Collider col) {
        stampController.BreakStamp();
        // Holding the ball kinematic until the end of the frame keeps physics from moving it
        // during that frame; physics resumes before the impulse is added.
        col.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForEndOfFrame();
        col.GetComponent<Rigidbody>().isKinematic = false;
        Vector3 randForce = new Vector3();
        // The integer overload excludes the upper bound, so x and z each come out as -1 or 0, and
        // y stays 0.
        randForce.x = Random.Range(-1, 1);
        randForce.z = Random.Range(-1, 1);
        
        col.GetComponent<Rigidbody>().AddForce(randForce, ForceMode.Impulse);
        
    }
}

public class StampController : MonoBehaviour {
    public Rigidbody[] bells;
    public Vector3[] bellForces;
    public Transform middleStamp;
    /// <summary>
    /// Sized for two bails, and Awake indexes it once per bell, so bells must have at most two
    /// entries.
    /// </summary>
    Vector3[] bellPositions = new Vector3[2];
    Quaternion[] bellRotations = new Quaternion[2];
    Animator animator;
    IAudioController audioController;

    public BoxCollider boxCollider;

    public Transform stampHolder;
    Animator goliStampAnimator;
    public GameObject[] goliStamps;
    public GameObject shadows;
    int stampNumber;

    bool stampBroken;
    public bool StampBroken {
        get {
            return stampBroken;
        }
    }

    bool guarded;
    public bool Guarded {
        get {
            return guarded;
        }
        set {
            guarded = value;
        }
    }

    void Awake() {
        animator = GetComponent<Animator>();
        audioController = AudioController.GetAudioController();
        for (int i = 0; i < bells.Length; i++) {
            bellPositions[i] = bells[i].transform.position;
            bellRotations[i] = bells[i].transform.rotation;
        }
    }

    private void Start() {
        // The index is kept so BreakStamp can pass it to the audio controller.
        stampNumber = Random.Range(0, goliStamps.Length);
        GameObject go = Instantiate(goliStamps[stampNumber], stampHolder);
        go.SetActive(true);
        goliStampAnimator = go.GetComponent<Animator>();
    }

    public void ReInstantiateStump(int stumpNumber) {
        stampNumber = stumpNumber;
        GameObject goliStamp = Instantiate(goliStamps[stumpNumber], stampHolder);
        goliStamp.SetActive(true);
        goliStampAnimator = goliStamp.GetComponent<Animator>();
    }

    public void BreakStamp() {
        
            audioController.PlayBallHitStamps(stampNumber);
        
        // The box collider stays off until ResetStamp enables it again.
        boxCollider.enabled = false;
        animator.SetTrigger("break");
        goliStampAnimator.SetTrigger("break");
        shadows.gameObject.SetActive(false);
        for (int i = 0; i < bells.Length; i++) {
            // Removing the constraints lets the bails fall. addBellForce adds the impulses 0.1
            // seconds later, one bellForces entry per bail, so bellForces needs at least as many
            // entries as bells.
            bells[i].constraints = RigidbodyConstraints.None;
        }
       
        Invoke("addBellForce", 0.1f);
        stampBroken = true;
    }

    void addBellForce() {
        for (int i = 0; i < bells.Length; i++) {
            bells[i].AddForce(bellForces[i], ForceMode.Impulse);
        }
    }


    public void ResetStamp() {
        boxCollider.enabled = true;
        animator.SetTrigger("idle");
        goliStampAnimator.SetTrigger("idle");
        shadows.gameObject.SetActive(true);
        for (int i = 0; i < bells.Length; i++) {
            // The bails are frozen again before the cached pose is restored, so they stay still
            // where Awake found them.
            bells[i].constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            bells[i].transform.position = bellPositions[i];
            bells[i].transform.rotation = bellRotations[i];
        }
        stampBroken = false;
        // Guarded is only cleared here; the public setter is the only way to set it.
        guarded = false;
    }

    public Vector3 MiddleStampPosition {
        get {
            return middleStamp.position;
        }
    }
}
