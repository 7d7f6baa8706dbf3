/*
 * Keeps named virtual axes, button presses, active flags and button labels in static dictionaries
 * shared by the whole program, so the on-screen controls write values and the vehicles read them
 * by the same name. Names never seen before read as axis 0, not pressed, active, and labelled with
 * their own name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// The virtual axes and buttons that the on-screen controls set and the vehicles read, by name.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        /// <summary>
        /// Holds the frame of each press until SetButtonUp removes it.
        /// </summary>
        private static readonly Dictionary<string, int> _pressedFrames = new Dictionary<string, int>();
        /// <summary>
        /// Deactivating a button blocks later presses only, so a press already stored still
        /// reports.
        /// </summary>
        private static readonly HashSet<string> _inactiveButtons = new HashSet<string>();
        private static readonly Dictionary<string, string> _labels = new Dictionary<string, string>();

        public static void SetAxis(string name, float value)
        {
            _axes[name] = value;
        }

        public static float GetAxis(string name)
        {
            float value;
            // TryGetValue leaves value at 0 for an unknown name.
            _axes.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// An inactive button ignores presses.
        /// </summary>
        public static void SetButtonDown(string name)
        {
            if (!_inactiveButtons.Contains(name))
            {
                // Pressing again before release overwrites the stored frame.
                _pressedFrames[name] = Time.frameCount;
            }
        }

        public static void SetButtonUp(string name)
        {
            _pressedFrames.Remove(name);
        }

        /// <summary>
        /// True during the one frame after the press.
        /// </summary>
        public static bool GetButtonDown(string name)
        {
            int frame;
            // Pressed on frame 10: false on frame 10, true on frame 11, false from frame 12 on
            // even if still held.
            return _pressedFrames.TryGetValue(name, out frame) && frame == Time.frameCount - 1;
        }

        public static void SetActive(string name, bool active)
        {
            if (active)
            {
                _inactiveButtons.Remove(name);
            }
            else
            {
                _inactiveButtons.Add(name);
            }
        }

        public static bool IsActive(string name)
        {
            return !_inactiveButtons.Contains(name);
        }

        /// <summary>
        /// The label that the on-screen button shows.
        /// </summary>
        public static void SetName(string name, string label)
        {
            _labels[name] = label;
        }

        public static string GetName(string name)
        {
            string label;
            // An unlabelled button shows its own name.
            return _labels.TryGetValue(name, out label) ? label : name;
        }
    }
}
