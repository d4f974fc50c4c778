/// <summary>
/// A value-type bundle that passes a fielding config together with its power-play and setup flags.
/// </summary>
public struct ConfigFielderManager {
    public Minigame.FieldingConfig fieldConfig;
    public bool isPowerPlay;
    public bool getNewSetup;
    public bool isFieldSelectionAvailable;
}
