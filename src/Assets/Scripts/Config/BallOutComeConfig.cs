/// <summary>
/// Maps an outcome code to the label ToString returns: -1 is OUT, 0 is NO RUN, and 1 to 4 and 6 get
/// run names.
/// </summary>
public class BallOutCome{
    public int outCome;
    string outComeStr;

    public BallOutCome(int outCome) {
        this.outCome = outCome;
        SetOutComeStr();

    }
    /// <summary>
    /// Runs only from the constructor, so later writes to the public outCome field leave the label
    /// unchanged; an unlisted code such as 5 leaves it null.
    /// </summary>
    void SetOutComeStr() {
        if (outCome == -1) {
            outComeStr = "OUT";
            return;
        } else if (outCome == 0) {
            outComeStr = "NO RUN";
            return;
        } else if (outCome == 1) {
            outComeStr = "ONE";
            return;
        } else if (outCome == 2) {
            outComeStr = "TWO";
            return;
        } else if (outCome == 3) {
            outComeStr = "THREE";
            return;
        } else if (outCome == 4) {
            outComeStr = "FOUR";
            return;
        } else if (outCome == 6) {
            outComeStr = "SIX";
            return;
        }
    }

    public override string ToString()
    {
        return outComeStr;
    }
}
