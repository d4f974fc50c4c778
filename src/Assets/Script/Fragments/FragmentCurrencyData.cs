/*
 * Keeps the player's fragment balance for each FragmentType, seeded with starting amounts for the
 * five kinds.
 */
using System; using System.Collections.Generic; using UnityEngine; [Serializable] public class FragmentCurrencyData{

    [SerializeField]
    private Dictionary<FragmentType, int> fragDictionary;

    public FragmentCurrencyData()
    {
        fragDictionary = new Dictionary<FragmentType, int>();
        fragDictionary.Add(FragmentType.HAIR, 850);
        fragDictionary.Add(FragmentType.ARMOUR, 900);
        fragDictionary.Add(FragmentType.DRESS, 950);
        fragDictionary.Add(FragmentType.SHOE, 907);
        fragDictionary.Add(FragmentType.BAT, 800);
    }

    public int GetSpecificFragValue(FragmentType fragType)
    {
        // Unknown types read as 0, and Add and Deduct below skip them rather than create an entry.
        if(fragDictionary.ContainsKey(fragType))
        {
            return fragDictionary[fragType];
        }
        return 0;
    }

    public void AddFragmentValue(FragmentType fragType,int value)
    {
        if(fragDictionary.ContainsKey(fragType))
        {
            int fragValue = fragDictionary[fragType];
            fragValue += value;
            fragDictionary[fragType] = fragValue;
        }
    }

    /// <summary>
    /// Subtracts without a floor, so callers that must not let the balance go negative should check
    /// GetSpecificFragValue first.
    /// </summary>
    public void DeductFragValue(FragmentType fragType, int value)
    {
        if (fragDictionary.ContainsKey(fragType))
        {
            int fragValue = fragDictionary[fragType];
            fragValue -= value;
            fragDictionary[fragType] = fragValue;
        }
    }



}
