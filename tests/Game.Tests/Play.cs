// Drives the start program in-process, as a person would, on a fresh GAME_DATA folder.
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each Play points GAME_DATA at a folder, resets EngineLoop and the carrier and server fields,
    /// and boots a Runner. These are process-wide statics, which is why the assembly runs its tests
    /// one at a time.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Runner Runner;
        public readonly string DataFolder;

        public Play(string dataFolder = null)
        {
            // When an existing folder is passed in, the new Play reads back what an earlier Play
            // saved there.
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
            EngineLoop.Reset();
            // The outside services start from their refusing answers.
            Carrier.CarrierBilling.DetectedNumber = Carrier.CarrierBilling.ValidOtp = null;
            Carrier.CarrierBilling.Subscribed = Carrier.CarrierBilling.ChargesSucceed = false;
            GameSparks.Core.GSServer.NextErrors = null;
            // Log lines are collected in Output, which Log() returns. Dispose removes the handler
            // so that a finished Play stops collecting later lines.
            Debug.Logged += Log;
            Runner = new Runner(Output);
            Runner.Boot();
        }

        void Log(string line) { Output.WriteLine(line); }

        public Play Do(params string[] lines)
        {
            // Lines run in the given order, each through Runner.Execute, and the Play is returned
            // so calls can be chained.
            foreach (string line in lines) Runner.Execute(line);
            return this;
        }

        public string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
        public string Log() { return Output.ToString(); }

        public void Dispose() { Debug.Logged -= Log; }
    }
}
