using System;
using System.IO;
using SchoolProject.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchoolProject.Tests
{
    /// <summary>
    /// Each test plays in a save folder of its own, through the example's scene.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string SavePath = Path.Combine(Path.GetTempPath(), "SchoolProjectTests", Guid.NewGuid().ToString("N"));
        protected Scene Scene;

        /// <summary>
        /// Loads the scene, as a start of the game does, and lets the saves load.
        /// </summary>
        protected Scene Start(bool _isDevelopmentBuild = false)
        {
            Application.persistentDataPath = SavePath;
            Scene = Scene.Load(_isDevelopmentBuild);
            Scene.Run(Scene.FrameTime);
            return Scene;
        }

        /// <summary>
        /// Starts the game with the terms accepted.
        /// </summary>
        protected Scene StartAccepted(bool _isDevelopmentBuild = false)
        {
            Start(_isDevelopmentBuild);
            Click("Accept");
            return Scene;
        }

        protected void Click(string _name)
        {
            Assert.True(Scene.Click(_name), "no active button " + _name);
            Scene.Run(Scene.FrameTime);
        }

        /// <summary>
        /// Lets the given seconds of game time pass.
        /// </summary>
        protected static void Wait(float _seconds)
        {
            Scene.Run(_seconds);
        }

        protected static T Field<T>(object _target, string _name)
        {
            return (T)Scene.SerializedField(_target, _name).GetValue(_target);
        }

        public void Dispose()
        {
            if (Directory.Exists(SavePath))
            {
                Directory.Delete(SavePath, true);
            }
        }
    }
}
