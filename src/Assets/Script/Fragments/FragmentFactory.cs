/*
 * Builds default fragment and pack lists. SetFragmentData returns one fragment of each kind with
 * value 0 and probability 100, while GetFragmentPackList builds four packs; each pack constructor
 * rolls its own split, so every call returns new random amounts.
 */
using System.Collections.Generic;
using UnityEngine;
public class FragmentFactory : MonoBehaviour
{
    public static List<FragmentBase> SetFragmentData()
    {
        List<FragmentBase> fragmentList = new List<FragmentBase>();
        fragmentList.Add(new ShoeFragment(0, 100));
        fragmentList.Add(new HeadFragment(0, 100));
        fragmentList.Add(new DressFragment(0, 100));
        fragmentList.Add(new BatFragment(0, 100));
       
        fragmentList.Add(new ArmourFragment(0, 100));

        return fragmentList;
    }

    public static List<FragmentPackBase> GetFragmentPackList()
    {
        List<FragmentPackBase> fragmentPackList = new List<FragmentPackBase>();
        fragmentPackList.Add(new VerySmallFragmentPack ());
        fragmentPackList.Add(new SmallFragmentPack ());
        fragmentPackList.Add(new MediumFragmentPack());
        fragmentPackList.Add(new LargeFragmentPack());
        return fragmentPackList;
    }
}
