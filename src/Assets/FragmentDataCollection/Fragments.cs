/*
 * Defines the fragment items and the packs that bundle them, and splits a pack's total fragment
 * count among the five fragment kinds. Each single-fragment class only fills the shared
 * FragmentBase fields with its own name, description and FragmentType. Each pack constructor sets
 * its own value and price, then creates a FragmentCalculation, calls SetFragmentDataForCalculation
 * once with its total and five percentages, and reads the five results to build one fragment of
 * each kind. The calculator carries running remainders of count and percentage from one step to
 * the next, so its private Calculate methods are called in a fixed order: bat, head, armour, body,
 * then shoe.
 */
using UnityEngine; using System; [Serializable] public class ArmourFragment : FragmentBase {

    /// <summary>
    /// Copies the given value and probability into the base fields; the four classes below follow
    /// the same pattern and differ only in text and FragmentType.
    /// </summary>
    public ArmourFragment(int itemValue, int fragProbability)
    {
        Name = "Costume Frag";
        Description = "This is armour fragment.";
        FragmentItemValue = itemValue;
        FragmentType = FragmentType.ARMOUR;
        FragProbabilty = fragProbability;

    }

    public override void Consume()
    {
        
    }

}
[Serializable]
public class BatFragment : FragmentBase {

    public BatFragment(int itemValue,int itemProbability)
    {
        Name = "Bat Frag";
        Description = "This is Bat Fragment.";
        FragmentItemValue = itemValue;
        FragmentType = FragmentType.BAT;
        FragProbabilty = itemProbability;
    }

    public override void Consume() {
      
    }

}
[Serializable]
public class DressFragment : FragmentBase {

    

    public DressFragment(int itemValue, int itemProbability)
    {
        Name = "Clothing Frag";
        Description = "This is dress fragment.";
        FragmentItemValue = itemValue;
        FragmentType = FragmentType.DRESS;
        FragProbabilty = itemProbability;
    }

    public override void Consume()
    {
      
    }

}
[Serializable]
public class HeadFragment : FragmentBase {

    

    /// <summary>
    /// Head fragments are tagged FragmentType.HAIR, so anything that looks up this fragment by type
    /// must use HAIR.
    /// </summary>
    public HeadFragment(int itemValue, int probability)
    {
        Name = "Headwear Frag";
        Description = "This is Head Fragment.";
        FragmentItemValue = itemValue;
        FragmentType = FragmentType.HAIR;
        FragProbabilty = probability;
    }

    public override void Consume()
    {
       
    }


}
[Serializable]
public class ShoeFragment :FragmentBase {

   

    public ShoeFragment(int itemValue, int itemProbability)
    {
        Name = "Footware Frag";
        Description = "This is Shoe Fragment.";
        FragmentItemValue = itemValue;
        FragmentType = FragmentType.SHOE;
        FragProbabilty = itemProbability;
    }

 

    public override void Consume()
    {
       
    }
}
/// <summary>
/// A pack is itself a FragmentBase with its own name, value and price, and also holds one fragment
/// of each of the five kinds, which the derived constructor sets.
/// </summary>
public abstract class FragmentPackBase : FragmentBase {

    private ArmourFragment armourFragment;
    private BatFragment batFragment;
    private DressFragment dressFragment;
    private HeadFragment headFragment;
    private ShoeFragment shoeFragment;

    public ArmourFragment ArmourFragment { get => armourFragment; set => armourFragment = value; }
    public BatFragment BatFragment { get => batFragment; set => batFragment = value; }
    public DressFragment DressFragment { get => dressFragment; set => dressFragment = value; }
    public HeadFragment HeadFragment { get => headFragment; set => headFragment = value; }
    public ShoeFragment ShoeFragment { get => shoeFragment; set => shoeFragment = value; }

}
public class LargeFragmentPack : FragmentPackBase {

    public LargeFragmentPack()
    {
        Name = "Large Fragment Pack";
        Description = "This is Small Fragment Pack";
        FragmentItemValue = 1000;
        FragmentItemPrice = 8;
        FragmentCalculation fragCalculator = new FragmentCalculation();
        // Arguments are the total, then the shoe, body, armour, head and bat percentages, so this
        // splits 1000 fragments as 20/20/30/15/15 before the random rolls; the five shares always
        // add up to 1000 because shoe takes whatever is left.
        fragCalculator.SetFragmentDataForCalculation(1000, 20, 20, 30, 15, 15);
        // The second argument is the fragment's own FragProbabilty, given separately from the
        // split percentages above.
        ArmourFragment = new ArmourFragment(fragCalculator.ArmorFragment, 30);
        BatFragment = new BatFragment(fragCalculator.BatFragment, 15);
        DressFragment = new DressFragment(fragCalculator.BodyFragment, 20);
        HeadFragment = new HeadFragment(fragCalculator.HeadFragment, 15);
        ShoeFragment = new ShoeFragment(fragCalculator.ShoeFragment, 20);
    }

    public override void Consume()
    {
        Debug.Log("Large Fragment Pack bought");
    }


}
public class MediumFragmentPack : FragmentPackBase {

    public MediumFragmentPack()
    {
        Name = "MEdium Fragment Pack";
        Description = "This is Small Fragment Pack";
        FragmentItemValue = 750;
        FragmentItemPrice = 6;
        FragmentCalculation fragCalculator = new FragmentCalculation();
        fragCalculator.SetFragmentDataForCalculation(750, 30, 30, 20, 10, 10);
        ArmourFragment = new ArmourFragment(fragCalculator.ArmorFragment, 20);
        BatFragment = new BatFragment(fragCalculator.BatFragment, 10);
        DressFragment = new DressFragment(fragCalculator.BodyFragment, 30);
        HeadFragment = new HeadFragment(fragCalculator.HeadFragment, 10);
        ShoeFragment = new ShoeFragment(fragCalculator.ShoeFragment, 30);
    }

    public override void Consume()
    {
        Debug.Log(" Medium Fragment Pack bought");
    }

}
public class MegaFragmentPack : FragmentPackBase {

    /// <summary>
    /// Gives every fragment a fixed value of 10 and probability 100 instead of a calculated split,
    /// and sets no FragmentItemValue or FragmentItemPrice, so both stay 0.
    /// </summary>
    public MegaFragmentPack()
    {
        Name = "MEga Fragment Pack";
        Description = "This is Small Fragment Pack";
        ArmourFragment = new ArmourFragment(10,100);
        BatFragment = new BatFragment(10, 100);
        DressFragment = new DressFragment(10, 100);
        HeadFragment = new HeadFragment(10, 100);
        ShoeFragment = new ShoeFragment(10, 100);
    }

    public override void Consume()
    {
        Debug.Log(" Mega Fragment Pack bought");
    }


}
public class SmallFragmentPack : FragmentPackBase {

    public SmallFragmentPack()
    {
        Name = "Small Fragment Pack";
        Description = "This is Small Fragment Pack";
        FragmentItemValue = 500;
        FragmentItemPrice = 4;
        FragmentCalculation fragCalculator = new FragmentCalculation();
        fragCalculator.SetFragmentDataForCalculation(500, 30, 25, 15, 20,10);
        ArmourFragment = new ArmourFragment(fragCalculator.ArmorFragment,15);
        BatFragment = new BatFragment(fragCalculator.BatFragment,10);
        DressFragment = new DressFragment(fragCalculator.BodyFragment,25);
        HeadFragment = new HeadFragment(fragCalculator.HeadFragment,20);
        ShoeFragment = new ShoeFragment(fragCalculator.ShoeFragment,30);
    }

    public override void Consume()
    {
        Debug.Log("Fragment Pack bought");
    }

}
public class VerySmallFragmentPack : FragmentPackBase {

    public VerySmallFragmentPack()
    {
        Name = "Very Small Fragment Pack";
        Description = "This is Small Fragment Pack";
        FragmentItemValue = 250;
        FragmentItemPrice = 2;
        FragmentCalculation fragCalculator = new FragmentCalculation();
        fragCalculator.SetFragmentDataForCalculation(250, 45, 25, 15, 10, 5);
        ArmourFragment = new ArmourFragment(fragCalculator.ArmorFragment,5);
        BatFragment = new BatFragment(fragCalculator.BatFragment,20);
        DressFragment = new DressFragment(fragCalculator.BodyFragment,25);
        HeadFragment = new HeadFragment(fragCalculator.HeadFragment,10);
        ShoeFragment = new ShoeFragment(fragCalculator.ShoeFragment,40);
    }

    public override void Consume()
    {
        Debug.Log("very small Fragment Pack bought");
    }


}
/// <summary>
/// Shared data for every fragment and pack; the private fields carry SerializeField so Unity
/// serializes them, while code goes through the properties, and Consume is the one action each
/// subclass must supply.
/// </summary>
[Serializable] public abstract class FragmentBase{

    [SerializeField]
    private string name;
    [SerializeField]
    private string description;
    [SerializeField]
    private int fragmentItemValue;
    [SerializeField]
    private int fragmentItemPrice;
    [SerializeField]
    private FragmentType fragmentType;
    [SerializeField]
    private int fragProbability;


    public abstract void Consume();

    public int FragProbabilty { get => fragProbability; set => fragProbability = value; }
    public int FragmentItemPrice { get => fragmentItemPrice; set => fragmentItemPrice = value; }
    public FragmentType FragmentType { get => fragmentType; set => fragmentType = value; }
    public int FragmentItemValue { get => fragmentItemValue; set => fragmentItemValue = value; }
    public string Name { get => name; set => name = value; }
    public string Description { get => description; set => description = value; }
}
/// <summary>
/// Holds the five results and the running remainders of one split; a new instance starts at 100
/// percent and 0 fragments, and SetFragmentDataForCalculation doesn't reset remainingProbabilty, so
/// each split should use a fresh instance.
/// </summary>
public class FragmentCalculation{

    private int maxVariant;
    private int shoeFragment;
    private int bodyFragment;
    private int armorFragment;
    private int headFragment;
    private int batFragment;
    private int remainingProbabilty;
    private int remainingFragment;


    public FragmentCalculation()
    {
        // Width of the random bonus: each rolled percentage p lands in [p, p + 5), because
        // UnityEngine.Random.Range with ints excludes the maximum.
        maxVariant = 5;
        remainingProbabilty = 100;
        remainingFragment = 0;
    }

    public int ShoeFragment { get => shoeFragment;  }
    public int BodyFragment { get => bodyFragment;  }
    public int ArmorFragment {get => armorFragment; }
    public int HeadFragment { get => headFragment;  }
    public int BatFragment { get => batFragment;  }

    /// <summary>
    /// Rolls bat from the full total, rescales the other percentages to what's unclaimed, rolls
    /// head, rescales, rolls armour, rescales, rolls body, and gives shoe the remainder so nothing
    /// is lost to rounding. Example with 1000, bat 15, head 15, armour 30, body 20 and every roll
    /// at its minimum: bat 150 leaves 850 and 85%; head becomes 17% for 144, leaving 706; armour
    /// 35% rescaled by 83 becomes 42% for 296, leaving 410; body 23%, then 27%, then 46% gives 188;
    /// shoe gets 222.
    /// </summary>
    public void SetFragmentDataForCalculation(int totalFragment,int shoeProbabity,int bodyProbabity,int armorProbabity,int headProbabity, int batProbabilty)
    {
        remainingFragment = totalFragment;
        // The bat roll subtracts from remainingProbabilty, which starts at 100, so the rescaling
        // below divides by what bat left over.
        batFragment = CalculateBatFragment(remainingFragment,batProbabilty);
        headProbabity = RecalculatePercentage(headProbabity);
        armorProbabity = RecalculatePercentage(armorProbabity);
        bodyProbabity = RecalculatePercentage(bodyProbabity);
        shoeProbabity = RecalculatePercentage(shoeProbabity);
        headFragment = CalcualteHeadFrament(remainingFragment,headProbabity);
        armorProbabity = RecalculatePercentage(armorProbabity);
        bodyProbabity = RecalculatePercentage(bodyProbabity);
        shoeProbabity = RecalculatePercentage(shoeProbabity);
        armorFragment = CalculateArmorFragment(remainingFragment, armorProbabity);
        bodyProbabity = RecalculatePercentage(bodyProbabity);
        shoeProbabity = RecalculatePercentage(shoeProbabity);
        bodyFragment = CalculateBodyFragment(remainingFragment, bodyProbabity);
        shoeFragment = remainingFragment;
    }

    /// <summary>
    /// Scales a percentage to the unclaimed share and truncates: 15 with 85 left gives (int)17.6 =
    /// 17.
    /// </summary>
    private int RecalculatePercentage(int probabilty)
    {
        return (int)(((float)probabilty/remainingProbabilty)*100);
    }

    private int CalculateBatFragment(int totalFragment,int batProbabilty)
    {
        int maxBatProbability = batProbabilty + maxVariant;
        int randomBatProbability = UnityEngine.Random.Range(batProbabilty, maxBatProbability);
        int itemBatFragment = 0;
        // Multiplies before dividing so small percentages aren't lost; the result is truncated,
        // e.g. 1000 * 15 / 100 = 150.
        itemBatFragment = totalFragment * randomBatProbability / 100;
        // This step subtracts from the running percentage; the head, armour and body steps instead
        // set it to 100 minus their own roll.
        remainingProbabilty = remainingProbabilty - randomBatProbability;
        remainingFragment = remainingFragment - itemBatFragment;
        return itemBatFragment;
    }

    private int CalcualteHeadFrament(int totalFragment, int headProbabity)
    {
        int maxHeadProbability = headProbabity + maxVariant;
        int randomHeadProbability =UnityEngine.Random.Range(headProbabity, maxHeadProbability);
        int itemHeadFragment = 0;
        itemHeadFragment = totalFragment * randomHeadProbability / 100;
        // Sets rather than subtracts, so the next RecalculatePercentage divides by 100 minus this
        // roll, e.g. 83 after a roll of 17.
        remainingProbabilty = 100 - randomHeadProbability;
        remainingFragment = remainingFragment - itemHeadFragment;
        return itemHeadFragment;
    }

    private int CalculateArmorFragment(int totalFragment, int armorProbabity)
    {
        int maxArmorProbability = armorProbabity + maxVariant;
        int randomArmorProbability = UnityEngine.Random.Range(armorProbabity, maxArmorProbability);
        int itemArmorFragment = 0;
        itemArmorFragment = totalFragment * randomArmorProbability / 100;
        remainingProbabilty = 100 - randomArmorProbability;
        remainingFragment = remainingFragment - itemArmorFragment;
        return itemArmorFragment;
    }

    private int CalculateBodyFragment(int totalFragment, int bodyProbabity)
    {
        int maxBodyProbability = bodyProbabity + maxVariant;
        int randomBodyProbability = UnityEngine.Random.Range(bodyProbabity, maxBodyProbability);
        int itemBodyFragment = 0;
        itemBodyFragment = totalFragment * randomBodyProbability / 100;
        remainingProbabilty = 100 - randomBodyProbability;
        remainingFragment = remainingFragment - itemBodyFragment;
        return itemBodyFragment;
    }

    


}
