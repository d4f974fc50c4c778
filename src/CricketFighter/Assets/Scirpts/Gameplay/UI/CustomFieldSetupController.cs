/*
 * Drives a fielding-setup panel. Nine draggable fielder markers are placed on the panel from
 * preset layouts that come from an IFieldSetup component. Twelve buttons pick a preset from one of
 * three groups, moving the markers and highlighting the pressed button. Apply records the chosen
 * group and index in RunTimeData, passes the positions to the ICustomFSUser registered by
 * EnableFieldSetupSelection, and hides the panel through the Animator; Close only hides it. Preset
 * coordinates are divided by 40 and scaled by maxX and maxY, which Start reads from the corner
 * markers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomFieldSetupController : MonoBehaviour
{
    public CornerPoint upperLeft;
    public CornerPoint lowerLeft;
    public CornerPoint upperRight;
    public CornerPoint lowerRight;
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    /// <summary>
    /// Set in Awake so DragAbleFielder can read the panel bounds without holding a reference.
    /// </summary>
    public static CustomFieldSetupController instance;

    Animator fsController;
    DragAbleFielder[] fielders;
    public Button applyBtn;
    public Button closeBtn;
    
    [Header("Aggressive")]
    public Button aggressive1;
    public Button aggressive2;
    public Button aggressive3;
    public Button aggressive4;
    Image aggressive1Sprite;
    Image aggressive2Sprite;
    Image aggressive3Sprite;
    Image aggressive4Sprite;
    
    [Header("Defensive")]
    public Button defensive1;
    public Button defensive2;
    public Button defensive3;
    public Button defensive4;
    Image defensive1Sprite;
    Image defensive2Sprite;
    Image defensive3Sprite;
    Image defensive4Sprite;
    
    [Header("Ordinary")]
    public Button ordinary1;
    public Button ordinary2;
    public Button ordinary3;
    public Button ordinary4;
    Image ordinary1Sprite;
    Image ordinary2Sprite;
    Image ordinary3Sprite;
    Image ordinary4Sprite;

    public GameObject fsetupController;
    public Sprite normal;
    public Sprite highlighted;
    
    static readonly int hidden = Animator.StringToHash("hidden");
    IFieldSetup fieldSetup;
    ICustomFSUser user;

    /// <summary>
    /// Positions of the last chosen preset, in preset space before mapping; Apply hands this same
    /// array to the user.
    /// </summary>
    Vector2[] fieldingPositions;
    /// <summary>
    /// Group of the last preset: 0 aggressive, 1 defensive, 2 ordinary, as set by the three Set
    /// methods.
    /// </summary>
    int fsType;
    int lastSelectedIndex;

    void Awake ()
    {
        instance = this;
        fielders = new DragAbleFielder[9];
        fsController = GetComponent<Animator>();
        for (int i = 0; i < 9; i++)
        {
            // Fielders are found by position in the hierarchy, so the first child's first child
            // must have at least nine children, each with a DragAbleFielder.
            fielders[i] = transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<DragAbleFielder>();
        }

        // Must run before any click and before Start, because every listener and ToggleButtons
        // read the cached Image fields.
        InitButtonSprites();

        aggressive1.onClick.AddListener(
            delegate
            {
                SetAgressive(0);
                ToggleButtons(aggressive1Sprite);
            }
            );
        aggressive2.onClick.AddListener(
            delegate
            {
                SetAgressive(1);
                ToggleButtons(aggressive2Sprite);
            }
            );
        aggressive3.onClick.AddListener(
            delegate
            {
                SetAgressive(2);
                ToggleButtons(aggressive3Sprite);
            }
            ); 
        aggressive4.onClick.AddListener(
            delegate
            {
                SetAgressive(3);
                ToggleButtons(aggressive4Sprite);
            }
            );
        defensive1.onClick.AddListener(
            delegate
            {
                SetDefensive(0);
                ToggleButtons(defensive1Sprite);
            }
            );
        defensive2.onClick.AddListener(
            delegate
            {
                SetDefensive(1);
                ToggleButtons(defensive2Sprite);
            }
            );
        defensive3.onClick.AddListener(
            delegate
            {
                SetDefensive(2);
                ToggleButtons(defensive3Sprite);
            }
            );
        defensive4.onClick.AddListener(
            delegate
            {
                SetDefensive(3);
                ToggleButtons(defensive4Sprite);
            }
            );
        ordinary1.onClick.AddListener(
            delegate
            {
                SetOrdinary(0);
                ToggleButtons(ordinary1Sprite);
            }
            );
        ordinary2.onClick.AddListener(
            delegate
            {
                SetOrdinary(1);
                ToggleButtons(ordinary2Sprite);
            }
            );
        ordinary3.onClick.AddListener(
            delegate
            {
                SetOrdinary(2);
                ToggleButtons(ordinary3Sprite);
            }
            );
        ordinary4.onClick.AddListener(
            delegate
            {
                SetOrdinary(3);
                ToggleButtons(ordinary4Sprite);
            }
            );
        applyBtn.onClick.AddListener(
            delegate
            {
                ApplyFieldSetup();
                // Apply and Close reset the highlight to the first aggressive button, which
                // matches the preset that EnableFieldSetupSelection loads on the next open.
                ToggleButtons(aggressive1Sprite);
            });
        closeBtn.onClick.AddListener(
            delegate
            {
                CloseFSSelection();
                ToggleButtons(aggressive1Sprite);
            });

        // fsetupController must carry a component implementing IFieldSetup; every Set method calls
        // into it.
        fieldSetup = fsetupController.GetComponent<IFieldSetup>();
    }
    private void Start()
    {
        // Bounds come from the corner markers' local positions: x from upper left and upper right,
        // y from lower left and upper right.
        minX = upperLeft.GetLocalPosition().x;
        maxX = upperRight.GetLocalPosition().x;
        minY = lowerLeft.GetLocalPosition().y;
        maxY = upperRight.GetLocalPosition().y;

        ToggleButtons(aggressive1Sprite);
    }
    /// <summary>
    /// Stores the caller that Apply will notify and always starts on the first aggressive preset.
    /// </summary>
    public void EnableFieldSetupSelection(ICustomFSUser user)
    {
        this.user = user;
        SetAgressive(0);
    }
    /// <summary>
    /// Reverses the scale of the Map methods per axis (x / maxX * 40, y / maxY * 40), without the
    /// axis swap or the x negation that SetFieldingPosition applies.
    /// </summary>
    public void PrintFielderPos()
    {
        for (int i = 0; i < fielders.Length; i++)
        {
            Vector3 pos = fielders[i].GetLocalPosition();
            Debug.LogError("X: " + pos.x / maxX * 40f + " -- Z: " + pos.y / maxY * 40f);
        }
    }
    /// <summary>
    /// Scales a preset coordinate into panel space, for example 20 with maxX 300 gives 20 / 40 *
    /// 300 = 150.
    /// </summary>
    public float MapXCoordinate(float worldCoordinate)
    {
        return worldCoordinate / 40f * maxX;
    }
    public float MapYCoordinate(float worldCoordinate)
    {
        return worldCoordinate / 40f * maxY;
    }
    /// <summary>
    /// The input must have at least as many entries as there are fielders (nine).
    /// </summary>
    public void SetFieldingPosition(Vector2[] fielderPositions)
    {
        for (int i = 0; i < fielders.Length; i++)
        {
            Vector2 pos = fielderPositions[i];
            // Axes are swapped and x is negated. A preset (10, 20) with maxX 300 and maxY 200
            // lands at (-150, 50).
            fielders[i].SetPosition(new Vector3(-MapXCoordinate(pos.y), MapYCoordinate(pos.x), 0));
        }
    }
    /// <summary>
    /// Each Set method records the group and index before loading, so Apply later reports the
    /// preset that is shown.
    /// </summary>
    private void SetAgressive(int index)
    {
        fsType = 0;
        lastSelectedIndex = index;
        fieldingPositions = fieldSetup.GetAggresiveSetup(index);
        SetFieldingPosition(fieldingPositions);
    }
    private void SetDefensive(int index)
    {
        fsType = 1;
        lastSelectedIndex = index;
        fieldingPositions = fieldSetup.GetDefensiveSetup(index);
        SetFieldingPosition(fieldingPositions);
    }
    private void SetOrdinary(int index)
    {
        fsType = 2;
        lastSelectedIndex = index;
        fieldingPositions = fieldSetup.GetNormalSetup(index);
        SetFieldingPosition(fieldingPositions);
    }
    /// <summary>
    /// Saves the choice for the current bowler, then hands the preset positions to the user.
    /// Markers moved by hand do not change what is sent.
    /// </summary>
    private void ApplyFieldSetup()
    {
        BowlerFielding bowlerFielding = new BowlerFielding();
        bowlerFielding.type = fsType;
        bowlerFielding.index = lastSelectedIndex;
        RunTimeData.instance.AddBowlerFielding(bowlerFielding);
        user.ApplyFieldSetup(fieldingPositions);

        fsController.SetTrigger(hidden);
    }
    private void CloseFSSelection()
    {
        fsController.SetTrigger(hidden);
    }
    /// <summary>
    /// Resets all twelve buttons to the normal sprite and then highlights one, so exactly one
    /// button is highlighted after each call.
    /// </summary>
    private void ToggleButtons(Image toggledOn)
    {
        aggressive1Sprite.overrideSprite = normal;
        aggressive2Sprite.overrideSprite = normal;
        aggressive3Sprite.overrideSprite = normal;
        aggressive4Sprite.overrideSprite = normal;

        defensive1Sprite.overrideSprite = normal;
        defensive2Sprite.overrideSprite = normal;
        defensive3Sprite.overrideSprite = normal;
        defensive4Sprite.overrideSprite = normal;

        ordinary1Sprite.overrideSprite = normal;
        ordinary2Sprite.overrideSprite = normal;
        ordinary3Sprite.overrideSprite = normal;
        ordinary4Sprite.overrideSprite = normal;

        toggledOn.overrideSprite = highlighted;
    }
    private void InitButtonSprites()
    {
        aggressive1Sprite = aggressive1.GetComponent<Image>();
        aggressive2Sprite = aggressive2.GetComponent<Image>();
        aggressive3Sprite = aggressive3.GetComponent<Image>();
        aggressive4Sprite = aggressive4.GetComponent<Image>();

        defensive1Sprite = defensive1.GetComponent<Image>();
        defensive2Sprite = defensive2.GetComponent<Image>();
        defensive3Sprite = defensive3.GetComponent<Image>();
        defensive4Sprite = defensive4.GetComponent<Image>();

        ordinary1Sprite = ordinary1.GetComponent<Image>();
        ordinary2Sprite = ordinary2.GetComponent<Image>();
        ordinary3Sprite = ordinary3.GetComponent<Image>();
        ordinary4Sprite = ordinary4.GetComponent<Image>();
    }
}
