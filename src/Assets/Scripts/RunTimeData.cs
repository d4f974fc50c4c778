/*
 * Acts as the scene's registry for a match. Awake caches components from the inspector-assigned
 * batsman, bowler, ball, keeper, stumps, zone and umpire objects and publishes itself as the
 * static instance. Start then resolves the striker from the batsman object's first child. Other
 * code reads these through getter properties, stores fielding choices per bowler under the current
 * bowler name, and calls ShowScore to float a score sprite at a world point. The special-shot and
 * floating-score flags are static, so every RunTimeData and every caller share one value;
 * ShowScore reads the first and rewrites the second.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunTimeData : MonoBehaviour {


    public GameObject _batsman;
    public GameObject _bowler;
    public GameObject _ball;
    public GameObject _nonStrikingBatsman;
    public GameObject _wicketKeeper;
    public GameObject _stamps;
    public GameObject _bowler_stamp;
    public GameObject _zoneController;
    public CameraAnimationManager cameraAnimManager;
    public GameObject _umpire;
    public ParticleSystem _wallHitParticle;
    public ParticleSystem _birdsFlyAwayParticle;
    public ParticleSystem _leafFallingParticle;
    public ParticleSystem _dustParticle;
    public Material _sixMat;
    public Material _fourMat;
    public Material _twoMat;
    public Material _oneMat;
    public Material _outMat;
    public ParticleSystem scoreFloating;


    public ParticleSystem lightningBolt;
    public Transform npcFeedbackPanel;

    private Striker batsman;
    private Bowler bowler;
    private Ball ball;
    private NewBatsman nonStriker;
    private WicketKeeper wicketKeeper;
    private StampController stampController;
    private StampController bowlerStampController;
    private FielderManager fielderManager;
    private ZoneController zoneController;
    private Animator umpire;

    /// <summary>
    /// Keyed by the bowler name held in currentBowler at the time of the call; a null name is
    /// stored under the empty string.
    /// </summary>
    public Dictionary<string, BowlerFielding> bowlerFieldSetup;


    public string currentBowler;
    public static bool specialShotButtonPressed;

    public static RunTimeData instance;

    public static bool viewFloatingScore = true;

    private BattingMinigameController _battingMinigameController;

    void Awake()
    {
        bowler = _bowler.GetComponent<Bowler>();
        ball = _ball.GetComponent<Ball>();
        nonStriker = _nonStrikingBatsman.GetComponent<NewBatsman>();
        wicketKeeper = _wicketKeeper.GetComponent<WicketKeeper>();
        stampController = _stamps.GetComponent<StampController>();
        bowlerStampController = _bowler_stamp.GetComponent<StampController>();
        // FielderManager, and BattingMinigameController below, are read from this same GameObject
        // rather than from an assigned object, so their getters return null if those components
        // are not on it.
        fielderManager = this.GetComponent<FielderManager>();
        zoneController = _zoneController.GetComponent<ZoneController>();
        umpire = _umpire.GetComponent<Animator>();
        bowlerFieldSetup = new Dictionary<string, BowlerFielding>();
        instance = this;
        _battingMinigameController = this.GetComponent<BattingMinigameController>();
    }
   
    // Use this for initialization
    void Start () {
        InitStrikerAndBowler();
	}

    /// <summary>
    /// Instance wrapper over the static flag, so setting it through any RunTimeData changes it for
    /// all of them.
    /// </summary>
    public bool SpecialShotButtonPressed{
        get {
            return specialShotButtonPressed;
        }
        set {
            specialShotButtonPressed = value;
        }
    }

    public Transform NPCFeedbackPanel{
        get {
            return npcFeedbackPanel;
        }
    }
    public bool ViewFloatingScore
    {
        get{
            return viewFloatingScore;
        }
        set {
            viewFloatingScore = value;
        }
    }
    /// <summary>
    /// Only the striker is resolved here; it is the component on the first child of the batsman
    /// object. The method is public so it can be called again after that child changes, while the
    /// other references stay as cached in Awake.
    /// </summary>
    public void InitStrikerAndBowler()
    {
        batsman = _batsman.transform.GetChild(0).GetComponent<Striker>();
    }

    /// <summary>
    /// Nothing happens while viewFloatingScore is false. Scores 6, 4, 2 and 1 each get their own
    /// material; -1 and every other value, such as 0 or 3, use OutMat.
    /// </summary>
    public void ShowScore(int score, Vector3 point){
        if (viewFloatingScore) {

            if(score == 6)
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = SixMat;
            }

            else if (score == 4)
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = FourMat;
            }


            else if (score == 2)
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = TwoMat;
            }
            else if (score == 1)
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = OneMat;
            }
            else if (score == -1)
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = OutMat;
            }
            else
            {
                scoreFloating.GetComponent<ParticleSystemRenderer>().material = OutMat;
            }

            // Each shown score rewrites the visibility flag from the special-shot flag. If that
            // button is not pressed, this score still plays, but later calls show nothing until
            // viewFloatingScore is set true again. For example, a score of 4 with the flag false
            // plays the four sprite and then turns display off.
            if (SpecialShotButtonPressed)
            {
                ViewFloatingScore = true;
            }
            else
            {
                ViewFloatingScore = false;
            }

            // A single particle system is moved and replayed, so a new score restarts it at the
            // new point.
            scoreFloating.transform.position = point;
            scoreFloating.Play();
        
        }
    }

    public ParticleSystem WallHitParticle
    {
        get
        {
            return _wallHitParticle;
        }
    }
    
    public ParticleSystem ScoreFloating
    {
        get {
            return scoreFloating;
        }
    }


    public Material SixMat
    {
        get
        {
            return _sixMat;
        }
    }

    public Material FourMat
    {
        get
        {
            return _fourMat;
        }
    }

    public Material OneMat
    {
        get
        {
            return _oneMat;
        }
    }

    public Material OutMat
    {
        get
        {
            return _outMat;
        }
    }

    public Material TwoMat
    {
        get
        {
            return _twoMat;
        }
    }

    public ParticleSystem BirdsFlyAwayParticle
    {
        get
        {
            return _birdsFlyAwayParticle;
        }
    }


    public ParticleSystem LeafFallingParticle
    {
        get
        {
            return _leafFallingParticle;
        }
    }

    public ParticleSystem DustParticle
    {
        get
        {
            return _dustParticle;
        }
    }

    public Striker Batsman
    {
        get
        {
            return batsman;
        }
    }

    public Bowler Bowler
    {
        get
        {
            return bowler;
        }
    }


    public Animator Umpire
    {
        get
        {
            return umpire;
        }
    }
    public Ball Ball
    {
        get
        {
            return ball;
        }
    }


    public NewBatsman NonStriker
    {
        get
        {
            return nonStriker;
        }
    }

    public WicketKeeper WicketKeeper
    {
        get
        {
            return wicketKeeper;
        }
    }

    public StampController StampController
    {
        get
        {
            return stampController;
        }
    }

    public StampController BowlerStampController
    {
        get
        {
            return bowlerStampController;
        }
    }

    public FielderManager FielderManager
    {
        get
        {
            return fielderManager;
        }
    }

    public ZoneController ZoneController
    {
        get
        {
            return zoneController;
        }
    }


    public void AddBowlerFielding(BowlerFielding bowlerFielding)
    {
        // Dictionary keys can't be null, so an unset bowler name falls back to the empty string;
        // an existing entry for the same name is replaced rather than added twice.
        currentBowler = (currentBowler != null) ? currentBowler : string.Empty;
        if (bowlerFieldSetup.ContainsKey(currentBowler))
        {
            bowlerFieldSetup[currentBowler] = bowlerFielding;


        }
        else
        {

            bowlerFieldSetup.Add(currentBowler, bowlerFielding);


        }

    }

    /// <summary>
    /// Returns null when no setup has been stored under the current bowler name.
    /// </summary>
    public BowlerFielding GetBowlerFielding()
    {
        currentBowler = (currentBowler != null) ? currentBowler : string.Empty;
        if (bowlerFieldSetup.ContainsKey(currentBowler))
        {
            
            return bowlerFieldSetup[currentBowler];
        }
        return null;
    }

    public BattingMinigameController GetBattingMinigameController()
    {
        return _battingMinigameController;
    }
}
