/*
 * Runs one fragment split of 30 in Start, after Awake has created the calculator, and writes each
 * kind's share to the console as errors so the results stand out.
 */
using UnityEngine; public class FragTest : MonoBehaviour{

    private FragmentCalculation fragmentCalculation;


    private void Awake()
    {
        fragmentCalculation = new FragmentCalculation();
    }

    private void Start()
    {
        fragmentCalculation.SetFragmentDataForCalculation(30, 45, 25, 15, 10, 5);
        Debug.LogError(fragmentCalculation.ArmorFragment);
        Debug.LogError(fragmentCalculation.BatFragment);
        Debug.LogError(fragmentCalculation.BodyFragment);
        Debug.LogError(fragmentCalculation.HeadFragment);
        Debug.LogError(fragmentCalculation.ShoeFragment);
    }


}
