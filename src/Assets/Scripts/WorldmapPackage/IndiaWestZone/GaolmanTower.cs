/// <summary>
/// Country button whose click always reports "INDIA" to its user.
/// </summary>
public class India : CountryButton
{
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("INDIA");
    }
}
