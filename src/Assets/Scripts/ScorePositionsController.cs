/*
 * Hides its own GameObject, cached in Awake, when the playgame button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePositionsController : MonoBehaviour
{
    public Button playgame;

    GameObject scorePositions;
   
    private void Awake()
    {
        scorePositions = gameObject;
    }
    void Start()
    {
        playgame.onClick.AddListener(() => {
            scorePositions.SetActive(false);
        });
    }

}
