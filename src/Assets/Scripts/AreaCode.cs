/// <summary>
/// Holds string constants naming cities, areas or landmarks within them, an India zone and India
/// landmarks, so other code can use these names instead of repeating the literals. Being const,
/// each value is fixed at compile time and copied into the code that uses it.
/// </summary>
public class AreaCode
{
    /// <summary>
    /// Casing differs between entries, such as "DHAKA" against "Chittagong", so an ordinary
    /// comparison against these values must match that casing exactly.
    /// </summary>
    public const string DHAKA_CITY = "DHAKA";
    public const string RANGPUR_CITY = "RANGPUR";
    public const string CHITTAGONG_CITY = "Chittagong";
    public const string SYLHET_CITY = "Sylhet";
    public const string RAJSHAHI_CITY = "Rajshahi";
    public const string KHULNA_CITY = "Khulna";
    public const string BARISHAL_CITY = "Barishal";
    public const string MYMENSHING_CITY = "Mymenshing";

    /// <summary>
    /// These values do not contain their city's value; only the constant's name ties each one to a
    /// city.
    /// </summary>
    public const string RANGPUR_VINNOJOGOT = "VINNOJOGOT";
    public const string BARISHAL_UNIVERSITY = "BARISHAL UNIVERSITY";
    public const string CHITTAGONG_PORT = "CHITAGONG PORT";
    public const string KHULNA_MUSEUM = "KHULNA MUSEUM";
    public const string MYMENSING_TTI = "TRAINING INSTITUTE";
    public const string RAJSHAHI_UNIVERSITY = "RAJSHAHI UNIVERSITY";
    public const string SYLHET_AMJAD_CLOCK = "AMJAD CLOCK";
    public const string DHAKA_DHANMONDI = "DHANMONDI";
    public const string DHAKA_MOTIJHEEL = "MOTIJHEEL";
    public const string DHAKA_MIRPUR = "MIRPUR";
    public const string DHAKA_GULSHAN = "GULSHAN";
    public const string DHAKA_UTTARA = "UTTARA";
    public const string DHAKA_BOSUNDHORA = "BASHUNDHARA";
    public const string DHAKA_OLDDHAKA = "OLDDHAKA";

    public const string INDIA_WEST_ZONE = "WESTZONE";

    public const string INDIA_AGRA = "AGRA";
    public const string INDIA_SOMNATH = "SHOMNATHTEMPLE";
    public const string INDIA_GATEOFINDIA = "GATEOFINDIA";
    public const string INDIA_AMER_FORT = "AMERFORT";
}
