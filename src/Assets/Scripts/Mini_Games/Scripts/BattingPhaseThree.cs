/// <summary>
/// Contract for starting the third batting phase from a shot's input data.
/// </summary>
public interface BattingPhaseThree
{
    void StartPhaseThree(ShotPhaseInput shotData);
}
