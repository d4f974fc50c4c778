/*
 * Flashes the score zone cubes and the scores object for a few seconds. If showScoreZone is set,
 * ShowScoreZones enables the cube renderers and waits. It then alternates the alpha of three
 * materials between 0.1 and 0.5 in six steps before hiding everything again. A static field points
 * at the most recently awakened instance, and Start hides the zones so they stay invisible until a
 * showcase runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreZoneDisplayController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so a second instance overwrites the first.
    /// </summary>
    public static ScoreZoneDisplayController scoreZoneDisplayController;
    public MeshRenderer[] cubes;
    public GameObject scores;
    public Material fourMat, sixMat, oneMat;
    /// <summary>
    /// When false, ShowScoreZones does nothing.
    /// </summary>
    public bool showScoreZone = true;

    private void Awake()
    {
        scoreZoneDisplayController = this;
    }

    void Start()
    {
        // Runs before any showcase, so the zones begin hidden even if they were enabled in the
        // scene.
        StopScoreZoneShowCase();
    }

    public void ShowScoreZones()
    {
        if (showScoreZone)
        {
            // If this object is deactivated mid-run the coroutine stops, and the zones stay
            // visible at whatever alpha they last had.
            StartCoroutine(ShowScoreZoneRoutine());
        }
    }

    IEnumerator ShowScoreZoneRoutine()
    {
        for(int i=0; i < cubes.Length; i++)
        {
            cubes[i].enabled = true;
        }

        scores.SetActive(true);
        // During this wait the zones show at whatever alpha the materials already carry.
        yield return Waitings.WAIT_TWO;
        //level 1
        for (int i = 0; i < cubes.Length; i++)
        {
            // The loop body ignores i and the cubes, so it writes the same three colours
            // cubes.Length times; with an empty array, no alpha changes at all.
            var tempColor = Color.black;
            // tempColor starts as opaque black only to be overwritten: RGB is copied from the
            // material and alpha replaced, so (1, 0.5, 0, 0.5) becomes (1, 0.5, 0, 0.1).
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.1f;
            // SetColor on these Material objects affects every renderer that shares them, not just
            // the cubes.
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.1f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.1f;
            oneMat.SetColor("_Color", tempColor);
        }

        //level 2
        yield return Waitings.WAIT_POINT_THREE;
        // The steps run 0.1, 0.5, 0.1, 0.5, 0.1, 0.5 with WAIT_POINT_THREE between them, giving
        // three dim-to-bright pulses.
        for (int i = 0; i < cubes.Length; i++)
        {
            var tempColor = Color.black;
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.5f;
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.5f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.5f;
            oneMat.SetColor("_Color", tempColor);
        }

        //level 3
        yield return Waitings.WAIT_POINT_THREE;
        for (int i = 0; i < cubes.Length; i++)
        {
            var tempColor = Color.black;
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.1f;
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.1f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.1f;
            oneMat.SetColor("_Color", tempColor);
        }

        //level 4
        yield return Waitings.WAIT_POINT_THREE;
        for (int i = 0; i < cubes.Length; i++)
        {
            var tempColor = Color.black;
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.5f;
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.5f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.5f;
            oneMat.SetColor("_Color", tempColor);
        }

        //level 5
        yield return Waitings.WAIT_POINT_THREE;
        for (int i = 0; i < cubes.Length; i++)
        {
            var tempColor = Color.black;
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.1f;
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.1f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.1f;
            oneMat.SetColor("_Color", tempColor);
        }

        //level 6
        yield return Waitings.WAIT_POINT_THREE;
        // The last step leaves all three materials at alpha 0.5, so the next run shows 0.5 during
        // its first wait.
        for (int i = 0; i < cubes.Length; i++)
        {
            var tempColor = Color.black;
            tempColor.r = fourMat.color.r;
            tempColor.g = fourMat.color.g;
            tempColor.b = fourMat.color.b;
            tempColor.a = 0.5f;
            fourMat.SetColor("_Color", tempColor);

            tempColor.r = sixMat.color.r;
            tempColor.g = sixMat.color.g;
            tempColor.b = sixMat.color.b;
            tempColor.a = 0.5f;
            sixMat.SetColor("_Color", tempColor);

            tempColor.r = oneMat.color.r;
            tempColor.g = oneMat.color.g;
            tempColor.b = oneMat.color.b;
            tempColor.a = 0.5f;
            oneMat.SetColor("_Color", tempColor);
        }

        //waiting after highliighting
        yield return Waitings.WAIT_ONE;

        //dim down all highlights
        StopScoreZoneShowCase();
    }

    /// <summary>
    /// Hides the cubes by disabling their renderers and deactivates scores; the material alphas are
    /// not reset here.
    /// </summary>
    void StopScoreZoneShowCase()
    {

        for (int i = 0; i < cubes.Length; i++)
        {
            cubes[i].enabled = false;
        }

        scores.SetActive(false);
    }
}
