/*
 * Drives the batting character's Animator for a cricket minigame: shot triggers, after-shot and
 * celebration blend floats, charge-up, resets and a pace-matching speed change. The main flow
 * starts in PlayShot(bool, ...), which picks a shot from the swipe angle and the zone controller's
 * final ball position. It fires that shot's trigger, stores lastShotType and has the IK solver
 * slide the bat toward the ball. UpdateAnimSpeedWithBall then uses lastShotType to time the swing,
 * and BallHitMoment or resetAnim return the speed to 1. SetCustomizedPlayer dresses the model from
 * the local player, a bot or the opponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Striker : NewBatsman {
    public BatsmanIkSolver ikSolver;
    public Transform ballHitPosition;
    public BoxCollider padCollider1;
    public BoxCollider padCollider2;
    /// <summary>
    /// Maps each of the thirteen shot types to its hashed Animator trigger; a shot type missing
    /// here makes PlayShot throw KeyNotFoundException.
    /// </summary>
    Dictionary<ShotTypes, int> shotTriggers;
    /// <summary>
    /// Copy of the shotTriggers keys, so resetAllShotTriggers can walk them by index.
    /// </summary>
    List<ShotTypes> triggerKeys;
    ZoneController zoneController;
    ShotTypeConverter shotTypeConverter;
    /// <summary>
    /// Read by UpdateAnimSpeedWithBall to look up the bat's hit x and the target normalized time of
    /// the shot in progress.
    /// </summary>
    ShotTypes lastShotType;
    public SlashEffectByShotType effect;
    PlayerCustomizedSlots playerCustomizedSlots;

    GameController gameController;
    IAudioController audioController;

    /// <summary>
    /// Next afterShotFloat value after a good or perfect hit; cycles 0 to 7.
    /// </summary>
    private float perfectAnimation;
    /// <summary>
    /// Next afterShotFloat value after poor timing; cycles 8 to 15, so the two outcome families use
    /// separate parts of the blend.
    /// </summary>
    private float missAnimation = 8f;

    void Awake() {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        startPosition = transform.position;
        startRotation = transform.rotation;
        runStartPosition = minigameTransform.strikerStart;
        runDestination = minigameTransform.strikerEnd;
        shotTypeConverter = new ShotTypeConverter();
        zoneController = FindObjectOfType<ZoneController>();
        PopulateShotTrigger();
        isStriker = true;
        gameController = GameController.Controller();
        playerCustomizedSlots = GetComponent<PlayerCustomizedSlots>();
        audioController = AudioController.GetAudioController();
    }

    void Start() {
        gameController = GameController.Controller();
        playerCustomizedSlots = GetComponent<PlayerCustomizedSlots>();
    }

    /// <summary>
    /// Must run before any shot or reset; Dictionary.Add throws on a repeated key, so each shot
    /// type can be listed once.
    /// </summary>
    void PopulateShotTrigger() {
        shotTriggers = new Dictionary<ShotTypes, int>();
        shotTriggers.Add(ShotTypes.LEAVE, Animator.StringToHash("leave"));
        shotTriggers.Add(ShotTypes.COVER_DRIVE, Animator.StringToHash("coverDrive"));
        shotTriggers.Add(ShotTypes.CUT, Animator.StringToHash("cut"));
        shotTriggers.Add(ShotTypes.GLANCE, Animator.StringToHash("glance"));
        shotTriggers.Add(ShotTypes.ON_DRIVE, Animator.StringToHash("onDrive"));
        shotTriggers.Add(ShotTypes.PULL, Animator.StringToHash("pull"));
        shotTriggers.Add(ShotTypes.STRAIGHT_DRIVE, Animator.StringToHash("straightDrive"));
        shotTriggers.Add(ShotTypes.SWEEP, Animator.StringToHash("sweep"));
        shotTriggers.Add(ShotTypes.REVERSE_SWEEP, Animator.StringToHash("reverseSweep"));
        shotTriggers.Add(ShotTypes.COVER_DRIVE_BACKFOOT, Animator.StringToHash("backfootCoverDrive"));
        shotTriggers.Add(ShotTypes.STRAIGHT_DRIVE_BACKFOOT, Animator.StringToHash("backfootStraightDrive"));
        shotTriggers.Add(ShotTypes.ON_DRIVE_BACKFOOT, Animator.StringToHash("backfootOnDrive"));
        shotTriggers.Add(ShotTypes.HOOK, Animator.StringToHash("hook"));

        triggerKeys = new List<ShotTypes>();
        foreach (var key in shotTriggers.Keys) {
            triggerKeys.Add(key);
        }
    }

    public void PlayShot(ShotTypes shotName) {
        animator.SetTrigger(shotTriggers[shotName]);
    }

    /// <summary>
    /// Chooses the shot from the angle with a fixed ball height of 0.5, not the zone controller's
    /// final ball y that FindShotTypes uses.
    /// </summary>
    public void PlayShot(float angle) {
        PlayShot(shotTypeConverter.GetShotType(angle, 0.5f));
    }

    /// <summary>
    /// Sends the current counter, then advances and wraps it: missAnimation 15 is sent, becomes 16
    /// and wraps to 8; perfectAnimation 7 becomes 8 and wraps to 0. Only good and perfect timing
    /// call the fielder chatter, and other states leave the float and both counters unchanged.
    /// </summary>
    private void DetermineAfterShotClip(BallTimingState state) {
        if (state== BallTimingState.MISS || state == BallTimingState.EARLY || state==BallTimingState.BAD || state ==BallTimingState.TOO_EARLY) {
            animator.SetFloat("afterShotFloat", missAnimation);
            missAnimation += 1;
        }
        else if (state == BallTimingState.PERFECT || state== BallTimingState.GOOD) {
            audioController.PlayMinigameFielderChatter(false);
            animator.SetFloat("afterShotFloat", perfectAnimation);
            perfectAnimation += 1;
        }
        if(missAnimation>15) {
            missAnimation = 8;
        }
        if(perfectAnimation > 7) {
            perfectAnimation = 0;
        }
    }

    /// <summary>
    /// The after-shot float is set before the shot trigger fires, and the speed is reset to 1 to
    /// undo earlier UpdateAnimSpeedWithBall scaling. A special shot swaps the regular trigger for
    /// an angle-based super-shot trigger, but the IK slide still uses the regular shot type.
    /// </summary>
    public void PlayShot(bool leave, float angle, BallTimingState timingAtShot = BallTimingState.GOOD, bool slideActive = true , bool isSpecialShot = false) {
        DetermineAfterShotClip(timingAtShot);
        animator.speed = 1.0f;
        var shotType = FindShotTypes(angle, leave);
        lastShotType = shotType;
        if(isSpecialShot) {
            PlaySpecialShot(angle);
        } else {
            animator.SetTrigger(shotTriggers[shotType]);
        }
        // Targets the zone controller's final ball position, which ImaginaryBall reports when it
        // reaches the hit plane.
        ikSolver.SlideToBall(shotType, zoneController.FinalBallPosition, slideActive);
    }

    IEnumerator PlayShotEffect(ShotTypes shotType) {
        yield return new WaitForSeconds(0.1f);
        effect.PlayEffect(shotType);
    }

    private Vector3 zeros = new Vector3(0, 0, 0);
   
    public ParticleSystem lightningSub;

    /// <summary>
    /// A random 0–1 float blends between super-shot variants. The angle then picks the trigger: [0,
    /// 80) or 270 and above gives off side, [80, 120) straight, and [120, 270) leg. A negative
    /// angle sets only the float.
    /// </summary>
    void PlaySpecialShot(float angle) {
        var f = Random.Range(0.0f, 1.0f);
        animator.SetFloat("specialShotFloat", f);
        if ((angle >= 0 && angle < 80) || angle >= 270) {
            animator.SetTrigger("superShotOff");
        }
        else if (angle >= 80 && angle < 120) {
            animator.SetTrigger("superShotStraight");
        }
        else if (angle >= 120 && angle < 270) {
            animator.SetTrigger("superShotLeg");
        }
    }

    /// <summary>
    /// Sets the speed so the clip reaches the shot's hit point just as the ball reaches the bat's
    /// hit x. The ball needs distance / speed seconds, and the clip needs length × (target −
    /// current normalized time) seconds at speed 1; the speed is the second figure over the first.
    /// Example: distance 4 at speed 8 gives 0.5 s, and a 2 s clip going from 0.35 to 0.6 also gives
    /// 0.5 s, so the speed is 1. If the ball needed 0.25 s, the speed would be 2. A ratio of zero
    /// or below falls back to 1.
    /// </summary>
    public void UpdateAnimSpeedWithBall(Vector3 ballPos, float speed) {
        var distance = ikSolver.GetShotBatX(lastShotType) - ballPos.x;
        var timeTaken = distance / speed;

        var animLength = animator.GetCurrentAnimatorStateInfo(0).length;
        var normalizedTime = ikSolver.GetTypeNormalizedTime(lastShotType);
        var remainigNormalizedTime = normalizedTime - animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        var animTime = animLength * remainigNormalizedTime;

        var animSpeed = timeTaken / animTime;
        animator.speed = animSpeed > 0 ? 1.0f / animSpeed : 1.0f;
    }

    public Animator GetAnimator() {
        return animator;
    }

    /// <summary>
    /// BAD or TOO_EARLY give 0.3, EARLY gives 1, and any other timing gives 2.
    /// </summary>
    float GetAnimatorSpeed(BallTimingState timingAtShot) {
        return timingAtShot == BallTimingState.BAD || timingAtShot == BallTimingState.TOO_EARLY ? 0.3f : timingAtShot == BallTimingState.EARLY ? 1f : 2f;
    }

    /// <summary>
    /// A leave always becomes LEAVE; otherwise the converter uses the angle and the final ball
    /// height.
    /// </summary>
    ShotTypes FindShotTypes(float angle, bool leave) {
        ShotTypes shotType;
        if (!leave)
            shotType = shotTypeConverter.GetShotType(angle, zoneController.FinalBallPosition.y);
        else
            shotType = ShotTypes.LEAVE;
        return shotType;
    }

    /// <summary>
    /// Pending shot triggers are cleared before animReset so an earlier queued shot cannot fire
    /// after the reset. The NavMeshAgent is disabled before the start pose is restored so it does
    /// not move the character back.
    /// </summary>
    public void resetAnim() {
        animator.speed = 1.0f;
        runningBetweenWicket = false;
        willJumpAtEnd = false;
        resetAllShotTriggers();
        animator.SetTrigger(animReset);

        agent.enabled = false;
        transform.position = startPosition;
        transform.rotation = startRotation;
        ikSolver.Reset();
    }

    void resetAllShotTriggers() {
        for (int i = 0; i < triggerKeys.Count; i++) {
            animator.ResetTrigger(shotTriggers[triggerKeys[i]]);
        }
    }

    /// <summary>
    /// Returns the speed to 1 after any pace-matching and resets the IK solver.
    /// </summary>
    public void BallHitMoment() {
        this.animator.speed = 1.0f;
        ikSolver.ResetSolver();
    }

    public bool ShotOutOfRange() {
        return ikSolver.ShotOutOfRange;
    }

    public void SetIkSolver(BatsmanIkSolver ik) {
        ikSolver = ik;
    }

    public void ResetAfterMiss() {
        animator.SetTrigger(animIdleAfterMiss);
    }

    public void ResetForCinematic() {
        animator.SetTrigger(animReset);
    }

    public void Celebrate() {
        animator.speed = 1.0f;
        runningBetweenWicket = false;
        animator.SetTrigger(animCelebrate);
    }

    public void setAnimSpeed(float speed ) {
        animator.speed = speed;
    }

    public float getAnimNormalizedTime() {
        return animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    public float getCurrentAnimationLength() {
        return animator.GetCurrentAnimatorStateInfo(0).length;
    }

    /// <summary>
    /// Angles strictly between 90 and 270 go leg side, and all others, including 90 and 270, go off
    /// side. Each side returns its own fixed vector.
    /// </summary>
    public Vector3 PlaySuperShot(float shotAngle) {
        if (shotAngle > 90 && shotAngle < 270) {
            animator.SetTrigger(animSuperShotLeg);
            return new Vector3(0.62f, 0.97f, 170);
        }
        else {
            animator.SetTrigger(animSuperShotOff);
            return new Vector3(0.6f, 0.98f, 60);
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its max, so afterOutFloat is 0 to 4.
    /// </summary>
    public void PlayAfterOutShock() {
        var perc = Random.Range(0, 5);
        animator.SetFloat("afterOutFloat", perc);
        animator.SetTrigger("afterOut");
    }

    /// <summary>
    /// Snaps the striker to its parent's origin before enabling both pad colliders.
    /// </summary>
    public void ActivatePadCollider() {
        transform.localPosition = zeros;
        padCollider1.enabled = true;
        padCollider2.enabled = true;
    }

    public void DeactivatePadCollider() {
        padCollider1.enabled = false;
        padCollider2.enabled = false;
    }

    public void ChargeUp() {
        animator.SetTrigger("chargeUp");
    }

    public void ChargeUpSpeed(float speed) {
        animator.SetFloat("windUpSpeedFloat", speed);
    }

    public void ResetChargeUp() {
        animator.ResetTrigger("chargeUp");
    }

    public void ChargeSkip() {
        animator.ResetTrigger("chargeUpSkip");
    }

    /// <summary>
    /// The integer range gives sixFloat 0, 1 or 2; CelebrationFour does the same for fourFloat.
    /// </summary>
    public void celebrationSix() {
        int perc = Random.Range(0, 3);
        animator.SetFloat("sixFloat", perc);
        animator.SetTrigger("sixCelebration");
    }

    public void CelebrationFour() {
        int perc = Random.Range(0, 3);
        animator.SetFloat("fourFloat", perc);
        animator.SetTrigger("fourCelebration");
    }

    /// <summary>
    /// The local player uses its own setup, a bot match uses a random bot's setup, and otherwise
    /// the opponent's data is used. For the local player or a human opponent, an avatar index above
    /// 5 puts the skirt item in the shirt slot; bots always use the shirt. Armour is applied only
    /// when hasArmour is set.
    /// </summary>
    public void SetCustomizedPlayer(bool isMyPlayer = true) {
        PlayerEquipedSetup playerCustom = new PlayerEquipedSetup();
        if (isMyPlayer) {
            playerCustom = gameController.DataManager.GamePlayer.PlayerEquipedSetup;
        }
        else {
            if (GameController.Controller().IsBotMatch) {
                playerCustom = GetFakeBotData();
            }
            else {
                var opponentData = GamesparksManager.SparkManager().GetOpponentData();
                playerCustom = opponentData.playerEquipedSetup;
            }
        }
        Debug.Log("Customization: " + playerCustom.head);
        if (playerCustom.head == SlotItemName.defaultHair) {
            playerCustomizedSlots.SetDefaultHair();
        }
        else {
            playerCustomizedSlots.SetHeadSlot(playerCustom.head);
        }
        if (isMyPlayer) {
            if (gameController.DataManager.GamePlayer.AvatarIndex > 5)
                playerCustomizedSlots.SetShirtSlot(playerCustom.skirt);
            else
                playerCustomizedSlots.SetShirtSlot(playerCustom.shirt);
        }
        else {
            if (gameController.IsBotMatch) {
                playerCustomizedSlots.SetShirtSlot(playerCustom.shirt);
            }
            else {
                var opponentData = GamesparksManager.SparkManager().GetOpponentData();
                if (opponentData.avatarIndex > 5)
                    playerCustomizedSlots.SetShirtSlot(playerCustom.skirt);
                else
                    playerCustomizedSlots.SetShirtSlot(playerCustom.shirt);
            }
        }

        playerCustomizedSlots.SetPantSlot(playerCustom.pant);
        playerCustomizedSlots.SetShoeSlot(playerCustom.shoe);
        playerCustomizedSlots.SetBatSlot(playerCustom.bat);
        playerCustomizedSlots.SetSkinSlot(playerCustom.skinColor);
        if (playerCustom.hasArmour)
            playerCustomizedSlots.SetCostumeSlots(playerCustom.armourChest, true);
    }

    /// <summary>
    /// Picks a random bot on every call, so two calls can give different setups.
    /// </summary>
    private PlayerEquipedSetup GetFakeBotData() {
        PlayerEquipedSetup playerCustom = new PlayerEquipedSetup();
        var randomBot = gameController.DataManager.GetRandomBot();
        playerCustom = randomBot.botPlayerData.playerEquipedSetup;
        return playerCustom;
    }

    /// <summary>
    /// Shows and plays the lightning particles; DeactivateSpecialShotEffect hides them again.
    /// </summary>
    public void SpecialShotActivation()
    {
        this.lightningSub.gameObject.SetActive(true);
        this.lightningSub.Play();
    }

    public void DeactivateSpecialShotEffect()
    {
        this.lightningSub.gameObject.SetActive(false);
    }
}
