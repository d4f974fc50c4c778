/*
 * Plays a two-stage reward animation for one of six containers. An Open method stores the caller,
 * tints the background Image and shows the container, and the matching Explode method then fires
 * the container's explode trigger. It also shows the reward number in itemPanel, plays the star
 * and sparkle particles and turns on the container's ray object. Every path except the mystery
 * chest then calls user.Finish, and the coin sack and mystery chest also deactivate this object.
 * Explode relies on the user stored by the preceding Open call, and Reset hides all of these
 * pieces again between uses.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
public class ChestExplosionModule : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Each container has a matching ray object; the explode routines for all but the coin sack
    /// switch it on, and Reset switches every one off.
    /// </summary>
    public GameObject bronzeChest, bronzeChestRay;
    public GameObject silverChest, silverChestRay;
    public GameObject goldChest, goldChestRay;
    public GameObject platinumChest, platinumChestRay;
    public GameObject mystryChest, mystryChestRay;
    public GameObject coinSack, coinSackRay;
    public ParticleSystem warpRing;
    public ParticleSystem starBurst;
    public ParticleSystem ziliMili;
    /// <summary>
    /// Cached in Awake from the container objects themselves; the explode routines set an "explode"
    /// trigger on each.
    /// </summary>
    private Animator bronzeChestAnimator, silverChestAnimator, goldChestAnimator,platinumChestAnimator,mystryChestAnimator,coinSackAnimator;
    public Button tapButton;

    /// <summary>
    /// Caller notified through Finish once the reward has been shown; it is overwritten by each
    /// Open call except OpenMystryChest.
    /// </summary>
    IChestExploison user;
    public GameObject itemPanel;

    #region colors
    public Color32 bronzeChestColor, silverChestColor, goldChestColor, platinumChestColor, mystryChestColor, coinSackColor;
    /// <summary>
    /// Image on this same object, recoloured per chest type by the Open methods; opening the coin
    /// sack leaves the previous colour in place.
    /// </summary>
    Image thisBG;
    #endregion colors
    #endregion Properties

    private void Awake()
    {
        bronzeChestAnimator = bronzeChest.GetComponent<Animator>();
        silverChestAnimator = silverChest.GetComponent<Animator>();
        goldChestAnimator = goldChest.GetComponent<Animator>();
        platinumChestAnimator = platinumChest.GetComponent<Animator>();
        mystryChestAnimator = mystryChest.GetComponent<Animator>();
        coinSackAnimator = coinSack.GetComponent<Animator>();
        thisBG = GetComponent<Image>();
    }

    private void Start()
    {
        // Start runs once, on the first frame this object is active, so the warp ring starts
        // playing on first activation only.
        warpRing.gameObject.SetActive(true);
        warpRing.Play();
        // The listener is empty, so tapping does nothing here; only the bronze opening routine
        // makes the button visible.
        tapButton.onClick.AddListener(() => { });
    }

    public void OpenCoinSack(IChestExploison user)
    {
        this.user = user;
        StartCoroutine(OpenningCoinSack());
    }

    public void OpenBronzeChest(IChestExploison user)
    {
        this.user = user;
        thisBG.color = bronzeChestColor;
        StartCoroutine(OpenningBronzeChest());
    }

    public void OpenSilverChest(IChestExploison user)
    {
        this.user = user;
        thisBG.color = silverChestColor;
        StartCoroutine(OpenningSilverChest());
    }

    public void OpenGoldChest(IChestExploison user)
    {
        this.user = user;
        thisBG.color = goldChestColor;
        StartCoroutine(OpenningGoldChest());
    }

    public void OpenPlatinumChest(IChestExploison user)
    {
        this.user = user;
        thisBG.color = platinumChestColor;
        StartCoroutine(OpenningPlatinumChest());
    }

    /// <summary>
    /// Unlike the other Open methods this takes no caller, and the mystery path never calls Finish.
    /// </summary>
    public void OpenMystryChest()
    {
        thisBG.color = mystryChestColor;
        StartCoroutine(OpenningMystryChest());
    }

    /// <summary>
    /// Each Explode method starts its routine at once and expects the matching Open call to have
    /// already shown the container and set user.
    /// </summary>
    public void ExplodeCoinSack(int rewardValue)
    {
        StartCoroutine(ExplodingCoinSack(rewardValue));
    }

    public void ExplodeBronzeChest(int rewardAmount)
    {
        StartCoroutine(ExplodingBronzeChest(rewardAmount));
    }

    public void ExplodeSilverChest(int rewardAmount)
    {
        StartCoroutine(ExplodingSilverChest(rewardAmount));
    }

    public void ExplodeGoldChest(int rewardAmount)
    {
        StartCoroutine(ExplodingGoldChest(rewardAmount));
    }

    public void ExplodePlatinumChest(int rewardAmount)
    {
        StartCoroutine(ExplodingPlatinumChest(rewardAmount));
    }

    public void ExplodeMystryChest()
    {
        StartCoroutine(ExplodingMystryChest());
    }

    IEnumerator OpenningCoinSack()
    {
        // The coin sack appears only after this delay; StartCoroutine returns at the first yield,
        // so OpenCoinSack itself does not block.
        yield return Waitings.WAIT_POINT_FIVE;

        coinSack.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator ExplodingCoinSack(int rewardValue)
    {
        Debug.Log(rewardValue);

        coinSackAnimator.SetTrigger("explode");
        yield return Waitings.WAIT_ONE;
        itemPanel.SetActive(true);
        // Child index 1 of itemPanel must carry a TextMeshProUGUI; the reward is written as plain
        // integer text, so 250 becomes "250".
        itemPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = rewardValue.ToString();
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        // Finish is called before this object deactivates itself, and deactivating stops any
        // coroutines still running on it.
        user.Finish();
        gameObject.SetActive(false);
    }

    IEnumerator OpenningBronzeChest()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        bronzeChest.SetActive(true);
        // Only the bronze path shows tapButton, and Reset does not hide it again.
        tapButton.gameObject.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator ExplodingBronzeChest(int rewardAmount)
    {
        bronzeChestAnimator.SetTrigger("explode");
        // Polls at the end of each frame until layer 0 reaches normalizedTime 1, which marks the
        // end of the first pass through the current state.
        while (bronzeChestAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return new WaitForEndOfFrame();
        }

        itemPanel.SetActive(true);
        itemPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = rewardAmount.ToString();
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();

        bronzeChestRay.SetActive(true);
        // Unlike the coin sack, this object stays active after Finish, so Reset is what hides the
        // chest and its ray.
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        user.Finish();
    }

    IEnumerator OpenningSilverChest()
    {
       
        yield return Waitings.WAIT_POINT_FIVE;

        silverChest.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator ExplodingSilverChest(int rewardAmount)
    {
        silverChestAnimator.SetTrigger("explode");
        // The length is read in the same frame the trigger is set, before the Animator updates, so
        // it is the length of whichever state layer 0 is in at that moment.
        yield return new WaitForSeconds(silverChestAnimator.GetCurrentAnimatorStateInfo(0).length);

        itemPanel.SetActive(true);
        itemPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = rewardAmount.ToString();
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();

        silverChestRay.SetActive(true);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        user.Finish();
    }

    IEnumerator OpenningGoldChest()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        goldChest.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator ExplodingGoldChest(int rewardAmount)
    {
        goldChestAnimator.SetTrigger("explode");
        yield return new WaitForSeconds(goldChestAnimator.GetCurrentAnimatorStateInfo(0).length);

        itemPanel.SetActive(true);
        itemPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = rewardAmount.ToString();
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();

        goldChestRay.SetActive(true);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        user.Finish();
    }

    IEnumerator OpenningPlatinumChest()
    {
        // There is no delay before showing, unlike the bronze, silver and gold openings, so the
        // platinum chest appears at once.
        platinumChest.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator OpenningMystryChest()
    {
        mystryChest.SetActive(true);
        yield return Waitings.WAIT_ONE;
    }

    IEnumerator ExplodingPlatinumChest(int rewardAmount)
    {
        platinumChestAnimator.SetTrigger("explode");
        yield return new WaitForSeconds(platinumChestAnimator.GetCurrentAnimatorStateInfo(0).length);

        itemPanel.SetActive(true);
        itemPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = rewardAmount.ToString();
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();

        platinumChestRay.SetActive(true);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        user.Finish();
    }

    IEnumerator ExplodingMystryChest()
    {
        mystryChestAnimator.SetTrigger("explode");
        // This path shows no reward number and calls no Finish; after WAIT_TWO it simply
        // deactivates this object.
        yield return new WaitForSeconds(mystryChestAnimator.GetCurrentAnimatorStateInfo(0).length);
        starBurst.gameObject.SetActive(true);
        starBurst.Play();
        ziliMili.gameObject.SetActive(true);
        ziliMili.Play();

        mystryChestRay.SetActive(true);
        yield return Waitings.WAIT_TWO;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every container, ray, particle effect and itemPanel, but leaves the background colour,
    /// warp ring and tapButton as they are. Unity also calls a method named Reset in the editor
    /// when the component is added or reset from the inspector.
    /// </summary>
    public void Reset()
    {
        itemPanel.gameObject.SetActive(false);

        silverChest.gameObject.SetActive(false);
        bronzeChest.gameObject.SetActive(false);
        goldChest.gameObject.SetActive(false);
        starBurst.gameObject.SetActive(false);
        ziliMili.gameObject.SetActive(false);

        bronzeChest.gameObject.SetActive(false);
        bronzeChestRay.gameObject.SetActive(false);

        silverChest.gameObject.SetActive(false);
        silverChestRay.gameObject.SetActive(false);
        
        goldChest.gameObject.SetActive(false);
        goldChestRay.gameObject.SetActive(false);
            
        platinumChest.gameObject.SetActive(false);
        platinumChestRay.gameObject.SetActive(false);
        
        mystryChest.gameObject.SetActive(false);
        mystryChestRay.gameObject.SetActive(false);
        
        coinSack.gameObject.SetActive(false);
        coinSackRay.gameObject.SetActive(false);
    }
}
