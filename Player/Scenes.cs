// The scene table: for each scene the game loads (src/Code/Scenes.cs), the objects and components that scene
// holds, and the size of each list a job indexes. Unity's scene files hold this; art is not rebuilt.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class SceneTable
    {
        // Unity's first scene: the persistent object that starts the game.
        public const string First = "Boot";

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
        {
            { First, () => { } },
        };

        public static void Build(string name)
        {
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
        }

        // A root object holding the given components, added in order.
        static GameObject Add(string name, params Type[] components) { return new GameObject(name, components); }
    }
}
