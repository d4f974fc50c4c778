// The start: does what Unity's player does for this game and no more. It builds the first scene's persistent
// object, steps frames at a fixed rate and plays the taps a person types (see README).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Runs the game without a screen from a script of typed commands. Main reads lines from the
    /// file named by its first argument, or from standard input, on a background thread. The main
    /// loop either runs one line through Execute or, when none arrives within one frame time, steps
    /// a single frame, so the game keeps running between commands. Boot must come first: it hands
    /// SceneTable.Build to EngineLoop and loads the first scene. The input commands (click, type,
    /// key, drag, pause, resume) act on live objects and then step at least one frame so the game
    /// sees them, while show and scene only print. Quit is shared state, set by the quit command or
    /// by Application.Quitting, and it stops Wait, the result of Execute and the main loop.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// Each frame advances the engine by this fixed 1/30 s, however much real time passes.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        readonly TextWriter output;
        public bool Quit { get; private set; }

        public Runner(TextWriter output)
        {
            this.output = output;
            // When the game itself asks to quit, Quit turns true, so Wait stops stepping and the
            // main loop ends.
            Application.Quitting += () => Quit = true;
        }

        // Builds the first scene, whose persistent object starts the game.
        public void Boot()
        {
            // The builder is set before the first load, since the load builds every scene through
            // it.
            EngineLoop.SceneBuilder = SceneTable.Build;
            EngineLoop.LoadSceneNow(SceneTable.First);
        }

        public void Frame() { EngineLoop.Step(FrameTime); }

        public void Wait(float seconds)
        {
            // The half-frame margin absorbs float drift. For wait 1, t is about 1.0 after 30
            // steps, which is not below 1 - 1/60, so exactly 30 frames run. Zero or negative
            // seconds run none.
            for (float t = 0f; t < seconds - FrameTime / 2f && !Quit; t += FrameTime) Frame();
        }

        // Runs one typed command; false once the run is over.
        public bool Execute(string line)
        {
            // Splitting on spaces and dropping empty entries lets any run of spaces separate
            // words; arg is "" when the command has none.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # run nothing and step no frame.
            if (words.Length == 0 || words[0].StartsWith("#")) return !Quit;
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click": Click(arg); break;
                // The field name is the second word and the rest is the text, rejoined with single
                // spaces, so runs of spaces inside the text collapse.
                case "type": Type(arg, string.Join(" ", words.Skip(2))); break;
                // Key names match KeyCode case-insensitively; "key escape" presses KeyCode.Escape.
                case "key": if (Enum.TryParse(arg, true, out KeyCode key)) Key(key); else output.WriteLine("key: no key " + arg); break;
                // Words that do not parse as numbers are dropped without a message, and Drag then
                // checks that at least four remain.
                case "drag": Drag(words.Skip(1).Where(w => float.TryParse(w, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _)).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray()); break;
                case "wait": if (float.TryParse(arg, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float seconds)) Wait(seconds); else output.WriteLine("wait: no number " + arg); break;
                case "show": output.WriteLine(Show(arg)); break;
                case "scene": output.WriteLine(SceneLine()); break;
                case "pause": Pause(true); break;
                case "resume": Pause(false); break;
                case "quit": Quit = true; break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
            // Quit may have been set by this command or by the game during the frames it stepped.
            return !Quit;
        }

        // The active object called NAME (or PARENT/NAME, PARENT being any object above it).
        public static GameObject Find(string name)
        {
            // Only the last two parts count. NAME must equal the object's name and PARENT any
            // ancestor, since GetComponentsInParent starts at the parent and goes up. With
            // "a/b/holder", "a" is ignored. FindObjectsOfType returns only active objects, and the
            // first match wins.
            string[] parts = name.Split('/');
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .Select(t => t.gameObject)
                .FirstOrDefault(g => g.name == parts[parts.Length - 1]
                    && (parts.Length == 1 || g.transform.parent != null
                        && g.transform.parent.GetComponentsInParent<Transform>().Any(t => t.name == parts[parts.Length - 2])));
        }

        public void Click(string name)
        {
            // Only an active, interactable Button is clicked, by calling its pointer-click handler
            // with a fresh event; a frame steps even when nothing was clicked.
            Button button = Find(name)?.GetComponent<Button>();
            if (button == null || !button.IsActive() || !button.IsInteractable())
                output.WriteLine("click: no active button " + name);
            else
                button.OnPointerClick(new PointerEventData());
            Frame();
        }

        public void Type(string name, string text)
        {
            GameObject go = Find(name);
            TMP_InputField field = go?.GetComponent<TMP_InputField>();
            if (field == null) output.WriteLine("type: no input field " + name);
            else { field.text = text; field.DeactivateInputField(); }
            Frame();
        }

        public void Key(KeyCode key)
        {
            // Press and release fall in separate frames, so a check made in one frame sees the key
            // down and a check in the next sees it up.
            Input.PressKey(key);
            Frame();
            Input.ReleaseKey(key);
            Frame();
        }

        /// <summary>
        /// p holds x0 y0 x1 y1 in screen coordinates; numbers past the fourth are ignored.
        /// </summary>
        public void Drag(float[] p)
        {
            const int steps = 5;
            if (p.Length < 4) { output.WriteLine("drag: needs four numbers"); return; }
            Input.mousePosition = new Vector3(p[0], p[1], 0f);
            Input.MouseButton(0, true);
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                // Five even steps: drag 0 0 100 50 passes (20,10), (40,20) and so on to (100,50).
                // The button goes down one frame before the first move and up one frame after the
                // last, for seven frames in all.
                Input.mousePosition = new Vector3(p[0] + (p[2] - p[0]) * i / steps, p[1] + (p[3] - p[1]) * i / steps, 0f);
                Frame();
            }
            Input.MouseButton(0, false);
            Frame();
        }

        // The phone's home button and the way back, in Unity's order: focus lost then paused; unpaused then focus.
        public void Pause(bool paused)
        {
            if (paused) EngineLoop.ApplicationFocus(false);
            EngineLoop.ApplicationPause(paused);
            if (!paused) EngineLoop.ApplicationFocus(true);
            Frame();
        }

        public static string Show(string name)
        {
            GameObject go = Find(name);
            if (go == null) return name + ": not active";
            // TextMeshPro text is read first, then legacy Text; an object with neither reports
            // only "active".
            string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<Text>()?.text;
            return text == null ? name + ": active" : name + ": " + text;
        }

        public static string SceneLine()
        {
            // Roots are active objects with no parent, listed in the order FindObjectsOfType
            // returns them.
            string roots = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => t.parent == null).Select(t => t.gameObject.name));
            return "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " [" + roots + "]";
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Runner runner = new Runner(Console.Out);
            runner.Boot();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                // At end of input CompleteAdding marks the queue done, so IsCompleted ends the
                // loop once the queued lines are used up. As a background thread, the reader does
                // not keep the process alive while it is blocked on the console.
                for (string line; (line = input.ReadLine()) != null;) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();
            while (!runner.Quit && !lines.IsCompleted)
            {
                // Between typed commands the game runs on at its frame rate.
                if (lines.TryTake(out string line, (int)(Runner.FrameTime * 1000)))
                {
                    // A false result means Quit is set, so the loop leaves before stepping another
                    // frame.
                    if (!runner.Execute(line)) break;
                }
                else runner.Frame();
            }
            // The exit code is 0 whether the run ended by quit, by a quit from the game or by the
            // end of input.
            return 0;
        }
    }
}
