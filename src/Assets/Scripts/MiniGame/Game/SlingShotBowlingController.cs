/*
 * Turns a mouse press-and-drag on a sling-shot view into a bowled ball. On every frame the button
 * is held, Update calls OnMouseDown and then OnMouseDrag. The first raycast hit of a press fixes a
 * clamped start point: its height picks full, good or half length, its depth picks the line, and a
 * new BallData is built from it. The drag point then sets speed from the pull distance and swing
 * direction from its depth relative to the start. Release only resets the flags; the result is
 * read later through GetBallData or sent with UpdateBallData.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using Minigame;

public class SlingShotBowlingController : MonoBehaviour
{
    public Transform pointerStart;
    public Transform pointerEnd;

    Vector3 mouseStartPos = Vector3.zero;
    public Camera slingShotCamera;

    public Image fullLengthImage;
    public Image goodLengthImage;
    public Image halfLengthImage;

    public Animator blinkAnimator;




    //LENGTH 
    Vector3 dropPositin;
    Vector3 releasePosition;

    //YAW
    public Transform anchorPosition;
    public Transform anchorBasePosition;
    Vector3 parallel;
    Vector3 dir;

    bool firstPosTaken = false;
    bool limitReached = false;

    float distance = 0;
    /// <summary>
    /// Height at which the drag point is held once it first goes more than 25 units from the start.
    /// It is meaningful only while limitReached is true.
    /// </summary>
    float distanceLimit = 0;
    float angle = 0;
    float max = 16, min = 8;

   
    LineRenderer lineRenderer;

    Minigame.BallData ballData;

    float ballSpeed = 0;

    Image startPointImage = null;
    Image endPointImage = null;

    /// <summary>
    /// Gates all input in Update; the InputAvailable property reads and writes this same field.
    /// </summary>
    public bool inputAvailable = true;

    public TMPro.TextMeshProUGUI countDownTime;
    int counter = 0;
    bool swingLeft = false;

    /// <summary>
    /// Labels sent to analytics for the chosen length.
    /// </summary>
    private const string FULLLENGTH ="FullLengthBall";
    private const string HALFLENGTH ="HalfLengthBall"; 
    private const string GOODLENGTH = "GoodLengthBall";
    public bool InputAvailable
    {
        get
        {
            return inputAvailable;
        }

        set
        {
            inputAvailable = value;
        }
    }



    void Awake()
    {
        // Expects an Image on pointerStart's first child, an Image on pointerEnd, a LineRenderer
        // on pointerStart and an Animator on fullLengthImage's parent. That Animator replaces any
        // blinkAnimator set in the Inspector.
        startPointImage = pointerStart.GetChild(0).GetComponent<Image>();
        endPointImage = pointerEnd.GetComponent<Image>();
        lineRenderer = pointerStart.GetComponent<LineRenderer>();

        startPointImage.enabled = false;
        endPointImage.enabled = false;

        blinkAnimator = fullLengthImage.transform.parent.GetComponent <Animator>();


        ResetAll();

        lineRenderer.enabled = false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (inputAvailable)
        {
            // GetMouseButton is true on every held frame, including the press frame. OnMouseDown
            // must run first because it creates the ballData that the speed step in OnMouseDrag
            // writes into.
            if (Input.GetMouseButton(0))
            {
                OnMouseDown();
                OnMouseDrag();
            }
            if (Input.GetMouseButtonUp(0))
            {
                OnMouseUp();

            }
        }
    }

    void OnMouseDown()
    {
        lineRenderer.enabled = true;

        startPointImage.enabled = true;
        endPointImage.enabled = true;

        RaycastHit hit;
        Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);

        // Only the first hit of a press sets the start, and later frames reuse it. If the ray
        // misses, mouseStartPos keeps its previous value (Vector3.zero before any hit), and a
        // height of 0 falls to the default good-length branch.
        if (!firstPosTaken)
        {
            if (Physics.Raycast(ray, out hit))
            {
                mouseStartPos = hit.point;
                firstPosTaken = true;

                // Clamps depth to ±19 and height to -678 through -605, the span covered by the
                // three length bands.
                if (mouseStartPos.z > 19)
                {
                    mouseStartPos = new Vector3(mouseStartPos.x, mouseStartPos.y, 19);
                }
                else if (mouseStartPos.z < -19)
                {
                    mouseStartPos = new Vector3(mouseStartPos.x, mouseStartPos.y, -19);
                }

                if (mouseStartPos.y > -605)
                {
                    mouseStartPos = new Vector3(mouseStartPos.x, -605, mouseStartPos.z);
                }
                else if (mouseStartPos.y < -678)
                {
                    mouseStartPos = new Vector3(mouseStartPos.x, -678, mouseStartPos.z);
                }

                pointerStart.position = mouseStartPos;

                lineRenderer.SetPosition(0, mouseStartPos);
            }
        }

        // This runs on every held frame, so a new BallData with a fresh random drop point is built
        // each frame. The one from the last frame before the data is read is the one that stands.
        DetermineLengthOfBall(mouseStartPos);
    }

    void OnMouseDrag()
    {
        Vector3 worldPosition;

        RaycastHit hit;
        Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            Vector3 point = hit.point;

            // Points above the start are flattened to its height, so only the downward pull
            // counts.
            if (point.y > pointerStart.position.y)
            {
                worldPosition = new Vector3(hit.point.x, pointerStart.position.y, hit.point.z);
            }
            else
            {
                worldPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
            }


            distance = Vector3.Distance(pointerStart.position, worldPosition);

            // Past 25 units the height is frozen at its value from the first frame over the limit.
            // X and z still follow the mouse, so the distance itself can still exceed 25.
            if (distance > 25)
            {
                if (!limitReached)
                {
                    distanceLimit = worldPosition.y;
                    limitReached = true;
                }
                worldPosition = new Vector3(worldPosition.x, distanceLimit, worldPosition.z);
            }

            pointerEnd.position = worldPosition;

            parallel = anchorPosition.position - anchorBasePosition.position;
            dir = anchorPosition.position - pointerEnd.position;

            // Angle between the anchor axis and the line to the pointer, minus 90, so 0 means the
            // pull is perpendicular to the axis.
            angle = Vector3.Angle(parallel, dir);
            angle -= 90;

            

            // A drag end with greater depth than the start leads to positive swing in
            // DetermineBallSpeed; otherwise the swing is negative.
            if (worldPosition.z > mouseStartPos.z)
            {
                swingLeft = false;
            }
            else
            {
                swingLeft = true;
            }


            lineRenderer.SetPosition(1, worldPosition);

            DetermineBallSpeed(distance);
        }
    }
    void OnMouseUp()
    {
        ResetAll();
    }

    public void ResetAll()
    {

        // Restores normal game speed. Clearing firstPosTaken lets the next press pick a new start,
        // and clearing limitReached lets a new height limit be recorded.
        Time.timeScale = 1;

        firstPosTaken = false;
        limitReached = false;
    }


    /// <summary>
    /// The three length methods share one pattern: log the length to analytics, stop the blink
    /// animation, show only the matching length image, and build a new BallData whose speed comes
    /// from the last drag.
    /// </summary>
    void FullLengthBall(int direction)
    {
        AnalyticsManager.Controller().SetBowlingLength(FULLLENGTH);

      
        DeactivateAllLengthButtonsAnimattor();

        AnalyticsManager.Controller().FullLengthBall();

        fullLengthImage.gameObject.SetActive(true);
        goodLengthImage.gameObject.SetActive(false);
        halfLengthImage.gameObject.SetActive(false);

        float ballSpeed = this.ballSpeed;
        ballData = new Minigame.BallData();

        float x = 0;
        if(direction == 0)
        {
            x = Random.Range(0, 2);
        }
        else if(direction == 1)
        {
            x = Random.Range(2, 6);
        }
        else if(direction == 2)
        {
            x = Random.Range(6, 8);
        }

        // Full-length drop depth is a whole number from 0 to 3.
        float y = Random.Range(0,4);
        ballData.dropPoint = new Vector2(x, y);

        float swing = Random.Range(6, 12);
        ballData.ballSpeed = ballSpeed;

        // In the same frame, DetermineBallSpeed replaces this swing whenever the drag ray hits.
        float ballSwing = Random.Range(-0.01f, 0.15f);
        ballData.ballSwing = ballSwing;
    }

    void HalfLengthBall(int direction)
    {
        AnalyticsManager.Controller().SetBowlingLength(HALFLENGTH);

       

        DeactivateAllLengthButtonsAnimattor();

        AnalyticsManager.Controller().ShortLengthBall();
        halfLengthImage.gameObject.SetActive(true);
        fullLengthImage.gameObject.SetActive(false);
        goodLengthImage.gameObject.SetActive(false);


        float ballSpeed = this.ballSpeed;
        ballData = new Minigame.BallData();

        float x = 0;
        if (direction == 0)
        {
            x = Random.Range(0, 2);
        }
        else if (direction == 1)
        {
            x = Random.Range(2, 6);
        }
        else if (direction == 2)
        {
            x = Random.Range(6, 8);
        }

        // Half-length drop depth is a whole number from 30 to 49.
        float y = Random.Range(30, 50);
        ballData.dropPoint = new Vector2(x, y);


        float swing = Random.Range(10, 12);
        ballData.ballSpeed = ballSpeed;

        float ballSwing = Random.Range(-0.005f, 0.15f);
        ballData.ballSwing = ballSwing;
    }

    void GoodLengthBall(int direction)
    {
        AnalyticsManager.Controller().SetBowlingLength(GOODLENGTH);

        DeactivateAllLengthButtonsAnimattor();

        AnalyticsManager.Controller().GoodLenthBall();

        goodLengthImage.gameObject.SetActive(true);
        fullLengthImage.gameObject.SetActive(false);
        halfLengthImage.gameObject.SetActive(false);


        float ballSpeed = this.ballSpeed;
        ballData = new Minigame.BallData();

        float x = 0;
        if (direction == 0)
        {
            x = Random.Range(0, 2);
        }
        else if (direction == 1)
        {
            x = Random.Range(2, 6);
        }
        else if (direction == 2)
        {
            x = Random.Range(6, 8);
        }
        // Good-length drop depth is a whole number from 12 to 27.
        float y = Random.Range(12, 28);
        ballData.dropPoint = new Vector2(x, y);


        float swing = Random.Range(8, 12);
        ballData.ballSpeed = ballSpeed;

        float ballSwing = Random.Range(-0.01f, 0.15f);
        ballData.ballSwing = ballSwing;
    }

    public void DefaultLengthBall()
    {
        ballData = new Minigame.BallData();

        // Fallback delivery that ignores input: x 0 to 7, depth 5 to 49, a whole-number speed from
        // 7 to 11, and a pacer bowler type.
        float x = Random.Range(0, 8);
        float y = Random.Range(5, 50);
        ballData.dropPoint = new Vector2(x, y);

        float swing = Random.Range(7, 12);
        ballData.ballSpeed = swing;

        float ballSwing = Random.Range(-0.000555f, 0.15f);
        ballData.ballSwing = ballSwing;

        ballData.bowlerType = Minigame.BowlerType.PACER;
    }

    /// <summary>
    /// Hides the length images, pointer images and line, then hands back the BallData built by the
    /// last press or by DefaultLengthBall.
    /// </summary>
    public BallData GetBallData()
    {
        fullLengthImage.gameObject.SetActive(false);
        goodLengthImage.gameObject.SetActive(false);
        halfLengthImage.gameObject.SetActive(false);

        startPointImage.enabled = false;
        endPointImage.enabled = false;

        lineRenderer.enabled = false;

        return ballData;
    }

    void DetermineLengthOfBall(Vector3 startPos)
    {
        int direction = 0;

        // The line comes from the start depth: below -4 is direction 0, above 7 is direction 2,
        // and anything between is direction 1.
        if (startPos.z < -4)
        {
            direction = 0;
        }
        else if (startPos.z > 7)
        {
            direction = 2;
        }
        else
        {
            direction = 1;
        }

        // The bounds are strict, so a start exactly on a band edge, including the clamp limits
        // -605 and -678, falls to the else branch and bowls good length on the middle line.
        if (startPos.y < -605 && startPos.y > -628)
        {
            FullLengthBall(direction);
        }
        else if (startPos.y < -628 && startPos.y > -653)
        {
            GoodLengthBall(direction);
        }
        else if (startPos.y < -653 && startPos.y > -678)
        {
            HalfLengthBall(direction);

        }
        else
        {
            GoodLengthBall(1);
        }
    }

    void DetermineBallSpeed(float distance)
    {
        // Speed grows from 7 at zero pull and reaches the cap of 12 at a distance of 15.625. A
        // distance of 10 gives 7 + 8 × 0.4 = 10.2.
        float length = distance / 25;
        ballSpeed = 7 + (8 * length);
        if (ballSpeed > 12)
        {
            ballSpeed = 12;
        }

        ballData.ballSpeed = ballSpeed;
        // Swing is redrawn on every drag frame: -0.1 to 0 when swingLeft is set, 0 to 0.15
        // otherwise.
        if (swingLeft)
        {
            ballData.ballSwing = Random.Range(-0.1f, 0);
        }
        else
        {
            ballData.ballSwing = Random.Range(0f, 0.15f);
        }
    }

    public void DeactivateSlingBowlingPanel()
    {
        // Disabling the GameObject also stops Update, so no input is read until it is enabled
        // again.
        gameObject.SetActive(false);
    }

    public void UpdateBallData()
    {
        // Pushes the current BallData through FirebaseManager and sets its player-update flag to
        // true.
        FirebaseManager.Controller().UpdateBallData(ballData);
        FirebaseManager.Controller().BallDataForPlayerUpdate(true);
    }

    public void StartCounDownTimer()
    {
        // Each call restarts the count at 3 and starts another Timer coroutine.
        counter = 3;

        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        // Shows 03s, then counts down to 02s, 01s and 00s, one step after each Waitings.WAIT_ONE
        // wait. The counter is floored at 0, so the text never goes negative.
        countDownTime.text = "0" + counter + "s";
        while (counter > 0)
        {
            yield return Waitings.WAIT_ONE;
            counter--;
            if (counter <= 0)
            {
                counter = 0;
            }
            countDownTime.text = "0" + counter + "s";
        }
        yield return Waitings.END_OF_FRAME;
    }



    void DeactivateAllLengthButtonsAnimattor()
    {
        // Only the animator is disabled; each length method calls this before showing its image.
        blinkAnimator.enabled = false;
    }
}
