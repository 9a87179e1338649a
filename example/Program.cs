/*
 * Drives the example: it builds the scene, starts "Theme" as music and "Click" as a sound, then
 * steps the engine forty times by 0.1 s, printing the time and each playing object's clip, volume
 * and position.
 */
namespace Example
{
    using System;
    using Audio;
    using UnityEngine;

    /// <summary>
    /// The start: builds the scene, plays music and a sound, and prints what plays.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ExampleScene.Build();
            AudioManager.PlayMusic(AudioManager.GetAudioItem("Theme"));
            AudioManager.Play(AudioManager.GetAudioItem("Click"));
            for (int frame = 1; frame <= 40; frame++)
            {
                Engine.Step(0.1f);
                // Frames 5, 10 and so on up to 40 pass, which gives eight reports, one every 0.5 s
                // of steps.
                if (frame % 5 == 0)
                {
                    Console.WriteLine("{0:0.0}s", Time.realtimeSinceStartup);
                    foreach (AudioObject playing in AudioManager.GetPlayingAudioObjects())
                    {
                        Console.WriteLine("  {0}: volume {1:0.00}, time {2:0.00}s", playing.SubItem.clip.name, playing.audio.volume, playing.audio.time);
                    }
                }
            }
        }
    }
}
