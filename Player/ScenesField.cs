// The match field that the three field scenes share (FieldSetUp, FieldSetUpSinglePlayer, FieldSetUpTutorial): the
// ground, the pitch, both stumps, the ball, the bowler, keeper, non-striker, umpire and fielders, the cameras, the
// sling's camera and the collider it aims at, pitchGlow, and the stages and score zones by location. Positions
// follow the code's own numbers: the ball runs along +x from the bowler's end to the striker's (MinigameTransform),
// the stumps stand on z = 0 at x = 6.2 (FieldPosSetUpController's batsman), the field's radius is 25 (Ball).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        public const float StumpsX = 6.2f;
        // Where the sling's camera looks (PhaseTwo's sling sits near y 3162, under its top at 3185).
        public static readonly Vector3 SlingAnchor = new Vector3(-90f, 3162f, 0f);
        static readonly string[] Locations = { "OLDDHAKA", "MIRPUR", "MOTIJHEEL", "AMJAD CLOCK", "VINNOJOGOT", "RAJSHAHI UNIVERSITY",
            "TRAINING INSTITUTE", "KHULNA MUSEUM", "CHITAGONG PORT", "BARISHAL UNIVERSITY", "GULSHAN", "BASHUNDHARA" };

        // Builds the field around the minigame's root object (which holds RunTimeData and FielderManager beside the
        // scene's own minigame controller); the scene adds the phase controllers as the root's children.
        static GameObject Field(params Type[] minigame)
        {
            MinigameTransform positions = ScriptableObject.CreateInstance<MinigameTransform>();
            EngineLoop.SharedAssets[typeof(MinigameTransform)] = positions;
            EngineLoop.SharedAssets[typeof(FieldingPosition)] = Asset<FieldingPosition>("FieldingPosition");

            Solid("ground", null, new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 200f));
            // The street's walls behind the score zones: a ball that stays low bounces off them.
            Solid("wallLeft", null, new Vector3(-3f, 1.5f, 7.75f), new Vector3(42f, 3f, 0.5f));
            Solid("wallRight", null, new Vector3(-3f, 1.5f, -7.75f), new Vector3(42f, 3f, 0.5f));
            Solid("wallEnd", null, new Vector3(-19.75f, 1.5f, 0f), new Vector3(0.5f, 3f, 15f));
            GameObject pitch = Solid("PitchCollider", null, new Vector3(0f, -0.04f, 0f), new Vector3(16f, 0.1f, 3f));
            pitch.GetComponent<BoxCollider>().material = new PhysicMaterial { name = "pitch", bounciness = 0.6f };
            ZoneController zone = pitch.AddComponent<ZoneController>();
            zone.ballFinalHitPlane = Child("ballFinalHitPlane", pitch);
            zone.ballFinalHitPlane.transform.position = new Vector3(5.3f, 0f, -0.03f);
            zone.batsmanRefs = Child("batsmanRefs", pitch);
            zone.start = Child("start", pitch).transform;
            zone.end = Child("end", pitch).transform;
            zone.start.position = new Vector3(positions.timingZoneStart, 0f, 0f);
            zone.end.position = new Vector3(positions.timingZoneEnd, 0f, 0f);
            GameObject glow = Solid("pitchGlow", pitch, new Vector3(0f, 0.02f, 0f), new Vector3(16f, 0.02f, 3f));
            glow.GetComponent<BoxCollider>().isTrigger = true;

            StampController stumps = Stumps("stamps", StumpsX);
            StampController bowlerStumps = Stumps("bowlerStamps", -StumpsX);
            Ball ball = Ball();

            // The batsman's holder: InstantiateStriker puts the player's model under it, first child.
            GameObject batsman = new GameObject("batsman", typeof(InstantiateStriker));
            batsman.transform.position = positions.strikerStart;
            GameObject players = new GameObject("PlayerIndexController", typeof(PlayerIndexController));
            PlayerIndexController index = players.GetComponent<PlayerIndexController>();
            index.strikerPrefabs = new List<Striker>();
            for (int i = 0; i < 9; i++) index.strikerPrefabs.Add(StrikerPrefab("striker" + i));

            GameObject bowler = Actor("bowler", positions.paceBowlerPosition, typeof(CapsuleCollider), typeof(Fielder), typeof(Bowler));
            Bowler bowling = bowler.GetComponent<Bowler>();
            bowling.rightHand = Hand("rightHand", bowler);
            bowling.leftHand = Hand("leftHand", bowler);
            bowler.GetComponent<Fielder>().rightHand = bowling.rightHand;
            GameObject pitchCanvas = Child("pitchCanvas", pitch);
            // Lies on the pitch before the batsman: its x runs across the pitch, its y back toward the bowler.
            pitchCanvas.transform.position = new Vector3(4.5f, 0.01f, -0.3f);
            pitchCanvas.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.left);
            pitchCanvas.transform.localScale = Vector3.one * 0.05f;
            bowling.dropZone = Child("dropZone", pitchCanvas, typeof(Image), typeof(Animator)).GetComponent<Image>();
            GameObject imaginary = new GameObject("imaginaryBall", typeof(SphereCollider), typeof(Rigidbody), typeof(ImaginaryBall));
            imaginary.GetComponent<SphereCollider>().radius = 0.05f;
            imaginary.SetActive(false);
            bowling.imaginaryBall = imaginary.GetComponent<ImaginaryBall>();

            Vector3 keeperAt = new Vector3(StumpsX + positions.standingDistancePacer, 0f, 0f);
            GameObject keeper = Actor("wicketKeeper", keeperAt, typeof(Fielder), typeof(FielderIk), typeof(WicketKeeper));
            keeper.GetComponent<Fielder>().rightHand = Hand("rightHand", keeper);
            GameObject nonStriker = Actor("nonStriker", positions.nonStrikerStart, typeof(NewBatsman));
            GameObject umpire = Actor("umpire", new Vector3(-StumpsX - 1.5f, 0f, 1f));

            // FielderManager skips the collection's first child; the rest are its fielders.
            GameObject fielders = new GameObject("fielders");
            Child("fielderRefs", fielders);
            for (int i = 0; i < 5; i++)
            {
                GameObject fielder = Actor("fielder" + i, new Vector3(0f, 0f, 2f + i), typeof(CapsuleCollider), typeof(Fielder));
                fielder.transform.SetParent(fielders.transform);
                fielder.GetComponent<Fielder>().rightHand = Hand("rightHand", fielder);
            }
            GameObject fieldSetup = new GameObject("fieldSetup", typeof(FieldPosSetUpController));

            CameraAnimationManager cameras = Cameras();
            MinigameStaticSoundManager sounds = new GameObject("MinigameStaticSoundManager", typeof(MinigameStaticSoundManager)).GetComponent<MinigameStaticSoundManager>();
            sounds.ballHitStamps = Sized<AudioClip>(1);
            new GameObject("OnFieldShout", typeof(OnFieldShout));

            GameObject root = new GameObject("minigame", typeof(RunTimeData), typeof(FielderManager));
            foreach (Type type in minigame) root.AddComponent(type);
            RunTimeData data = root.GetComponent<RunTimeData>();
            data._batsman = batsman;
            data._bowler = bowler;
            data._ball = ball.gameObject;
            data._nonStrikingBatsman = nonStriker;
            data._wicketKeeper = keeper;
            data._stamps = stumps.gameObject;
            data._bowler_stamp = bowlerStumps.gameObject;
            data._zoneController = pitch;
            data._umpire = umpire;
            data.cameraAnimManager = cameras;
            FielderManager manager = root.GetComponent<FielderManager>();
            manager.fielderCollections = fielders;
            manager.numberOfFielders = 5;
            manager.fieldSetupObject = fieldSetup;

            DynamicGoliStageController stages = new GameObject("DynamicGoliStageController", typeof(DynamicGoliStageController)).GetComponent<DynamicGoliStageController>();
            stages.stages = new List<GameObject>();
            stages.scoreZones = new List<GameObject>();
            foreach (string location in Locations)
            {
                stages.stages.Add(EngineLoop.Prefab("stage " + location));
                stages.scoreZones.Add(ScoreZones("scoreZones " + location));
            }
            return root;
        }

        // The sling's camera and the collider it aims at (PhaseTwo arms the sling when a ray from it hits).
        static Camera SlingCamera(GameObject parent)
        {
            GameObject camera = Child("slingShotCamera", parent, typeof(Camera));
            camera.transform.position = SlingAnchor + new Vector3(0f, -50f, -300f);
            Solid("slingCollider", camera.transform.parent.gameObject, SlingAnchor, new Vector3(2000f, 2000f, 1f));
            return camera.GetComponent<Camera>();
        }

        // An object with a solid box collider of the given size at a world position.
        static GameObject Solid(string name, GameObject parent, Vector3 position, Vector3 size)
        {
            GameObject go = parent == null ? new GameObject(name, typeof(BoxCollider)) : Child(name, parent, typeof(BoxCollider));
            go.transform.position = position;
            go.GetComponent<BoxCollider>().size = size;
            return go;
        }

        static StampController Stumps(string name, float x)
        {
            GameObject go = new GameObject(name, typeof(Animator));
            go.transform.position = new Vector3(x, 0f, 0f);
            StampController stumps = go.AddComponent<StampController>();
            stumps.middleStamp = Child("middleStamp", go).transform;
            stumps.stampHolder = Child("stampHolder", go).transform;
            stumps.shadows = Child("shadows", go);
            // BallHittingWicket's window: z between -0.17 and 0.11, below 0.58.
            GameObject solid = Solid("stumpsCollider", go, new Vector3(x, 0.29f, -0.03f), new Vector3(0.1f, 0.58f, 0.28f));
            stumps.boxCollider = solid.GetComponent<BoxCollider>();
            solid.AddComponent<ColisionDetection>().stampController = stumps;
            stumps.bells = new Rigidbody[2];
            stumps.bellForces = new Vector3[2];
            for (int i = 0; i < 2; i++)
            {
                stumps.bells[i] = Child("bell" + i, go, typeof(Rigidbody)).GetComponent<Rigidbody>();
                stumps.bells[i].transform.position = new Vector3(x, 0.6f, -0.1f + 0.14f * i);
                stumps.bells[i].constraints = RigidbodyConstraints.FreezeAll;
            }
            stumps.goliStamps = new[] { EngineLoop.Prefab(new GameObject("goliStamp", typeof(Animator))) };
            return stumps;
        }

        static Ball Ball()
        {
            GameObject go = new GameObject("ball", typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer));
            go.transform.position = new Vector3(-5.8f, 2.1f, -0.6f);
            go.GetComponent<SphereCollider>().radius = 0.05f;
            Child("ballShield", go, typeof(MeshRenderer));
            Child("superBallParticle", go, typeof(ParticleSystem));
            Child("superBallParticle2", go, typeof(ParticleSystem));
            Ball ball = go.AddComponent<Ball>();
            ball.ballShadow = new GameObject("ballShadow");
            ball.normalBallBounce = new PhysicMaterial { name = "normalBallBounce", bounciness = 0.5f };
            ball.specialBallBounce = new PhysicMaterial { name = "specialBallBounce", bounciness = 0.9f };
            return ball;
        }

        // A person on the field: animated, walking by navigation.
        static GameObject Actor(string name, Vector3 position, params Type[] components)
        {
            GameObject go = new GameObject(name, typeof(Animator), typeof(NavMeshAgent));
            go.transform.position = position;
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }

        // A hand whose first child holds the ball.
        static Transform Hand(string name, GameObject parent)
        {
            GameObject hand = Child(name, parent);
            hand.transform.localPosition = new Vector3(0.2f, 1.5f, 0f);
            Child("holder", hand);
            return hand.transform;
        }

        // A player's model as PlayerIndexController hands it out: the pads that the ball may hit for an LBW.
        static Striker StrikerPrefab(string name)
        {
            Striker striker = StrikerModel(name);
            EngineLoop.Prefab(striker.gameObject);
            return striker;
        }

        // The model itself, for a scene that holds its batsman (FieldSetUp, the tutorial).
        static Striker StrikerModel(string name)
        {
            GameObject model = Model(name, null, typeof(NavMeshAgent));
            Striker striker = model.AddComponent<Striker>();
            striker.padCollider1 = Pad("pad1", model, 0.08f);
            striker.padCollider2 = Pad("pad2", model, -0.08f);
            return striker;
        }

        static BoxCollider Pad(string name, GameObject model, float z)
        {
            GameObject pad = Child(name, model, typeof(BoxCollider), typeof(BattingPad));
            pad.transform.localPosition = new Vector3(0f, 0.25f, z);
            pad.GetComponent<BoxCollider>().size = new Vector3(0.12f, 0.5f, 0.12f);
            return pad.GetComponent<BoxCollider>();
        }

        // CameraAnimationManager's children: the field camera holder (the pitch camera, which holds the after-shot
        // camera, and the transition camera), then the circular motion's holder.
        static CameraAnimationManager Cameras()
        {
            GameObject go = new GameObject("cameraAnimManager");
            GameObject holder = Child("fieldCameraHolder", go);
            GameObject pitchCamera = Child("pitchCamera", holder, typeof(Camera), typeof(Animator));
            pitchCamera.transform.position = new Vector3(-16f, 4f, 0f);
            pitchCamera.transform.LookAt(new Vector3(2f, 0f, 0f));
            Child("camera", Child("afterShotCamera", pitchCamera, typeof(AfterShotCamera)), typeof(Camera));
            Child("transitionCamera", holder);
            Child("circularMotionRef", Child("circularHolder", go), typeof(CircularMotionRef));
            return go.AddComponent<CameraAnimationManager>();
        }

        // A location's score zones: walls down the street's sides and across its far end, each a trigger whose
        // runs a shot's ball takes; above the walls a ball flies past the boundary for six.
        static GameObject ScoreZones(string name)
        {
            GameObject go = new GameObject(name);
            ScoreZoneDisplayController display = go.AddComponent<ScoreZoneDisplayController>();
            display.scores = Child("scores", go);
            List<MeshRenderer> cubes = new List<MeshRenderer>();
            void Zone(string zoneName, Vector3 position, Vector3 size, int runs, bool boundary)
            {
                GameObject zone = Child(zoneName, go, typeof(BoxCollider), typeof(MeshRenderer), typeof(ScoreZone));
                zone.transform.position = position;
                zone.GetComponent<BoxCollider>().size = size;
                zone.GetComponent<BoxCollider>().isTrigger = true;
                zone.GetComponent<ScoreZone>().runs = runs;
                zone.GetComponent<ScoreZone>().pastBoundary = boundary;
                cubes.Add(zone.GetComponent<MeshRenderer>());
            }
            foreach (float side in new[] { 1f, -1f })
            {
                Zone("one" + side, new Vector3(-2f, 1.5f, side * 7f), new Vector3(16f, 3f, 1f), 1, false);
                Zone("two" + side, new Vector3(-14f, 1.5f, side * 7f), new Vector3(8f, 3f, 1f), 2, false);
                Zone("four" + side, new Vector3(12f, 1.5f, side * 7f), new Vector3(12f, 3f, 1f), 4, true);
                Zone("six" + side, new Vector3(-4f, 9f, side * 7f), new Vector3(40f, 12f, 1f), 6, true);
            }
            Zone("fourEnd", new Vector3(-19f, 1.5f, 0f), new Vector3(1f, 3f, 15f), 4, true);
            Zone("sixEnd", new Vector3(-19f, 9f, 0f), new Vector3(1f, 12f, 15f), 6, true);
            display.cubes = cubes.ToArray();
            return EngineLoop.Prefab(go);
        }
    }
}
