using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh stand-in world for each test, with its own save folder and a log the test can read.</summary>
    public abstract class World : IDisposable
    {
        protected readonly List<string> Log = new List<string>();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World()
        {
            Engine.Reset(DataPath);
            Debug.Sink = (type, text) => Log.Add(type + ": " + text);
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
