// Stand-in for the native camera body tracker library behind src/MotionSkeletonProxy.cs. Install()
// fills the proxy's delegates, as the platform does when it loads the native library, with a
// simulated tracker: the body, head and hand positions are what host/ or tests set (stand-in-only
// setters; fractions of the camera image, x left to right, y top to bottom); a hand covers a square
// of HandSize; a hotspot's activity is how much of a tracked hand lies inside its rectangle; the
// global activity is how far the hands moved since the last frame. Each player-loop frame of a
// running capture is one camera frame. The camera preview is blank and runs at CaptureFps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MotionCapture
{
    public static class SimulatedTracker
    {
        public const float CaptureFps = 30f;
        public const float HandSize = 0.1f;

        private const int HistoryLength = 120;

        private struct Pose
        {
            public float BodyX, BodyWidth, HeadX, HeadY, RHandX, RHandY, LHandX, LHandY;
        }

        private static Pose _pose;
        private static readonly List<Pose> _history = new List<Pose>();
        /// <summary>Each hotspot's corners: top-left (x, y) and bottom-right (z, w).</summary>
        private static readonly Dictionary<int, Vector4> _hotSpots = new Dictionary<int, Vector4>();
        private static int _nextHotSpotId;
        private static bool _capturing;
        private static bool _cameraOpened;
        private static bool _hooked;

        /// <summary>
        /// Fills MotionSkeletonProxy's delegates and starts from a player standing in the middle,
        /// hands down, with no capture running and no hotspot.
        /// </summary>
        public static void Install()
        {
            _pose = new Pose { BodyX = 0.5f, BodyWidth = 0.2f, HeadX = 0.5f, HeadY = 0.2f, RHandX = 0.6f, RHandY = 0.8f, LHandX = 0.4f, LHandY = 0.8f };
            _history.Clear();
            _hotSpots.Clear();
            _nextHotSpotId = 0;
            _capturing = false;
            _cameraOpened = false;
            if (!_hooked)
            {
                PlayerLoop.FrameEnded += OnFrameEnded;
                _hooked = true;
            }

            MotionSkeletonProxy._StartDeviceCapture = delegate { _capturing = true; _cameraOpened = true; _history.Clear(); return 1; };
            MotionSkeletonProxy._StopDeviceCapture = delegate { _capturing = false; return 1; };
            MotionSkeletonProxy._CameraCheckDone = delegate { return _cameraOpened; };
            MotionSkeletonProxy._TriggerCameraPermission = delegate { Debug.Log("[MotionCapture] camera permission asked"); };
            // The simulated camera has nothing to draw: the preview stays blank, whatever its size.
            MotionSkeletonProxy._UpdateTexture = delegate(int texture, int high, float time) { return _capturing ? 1 : 0; };
            MotionSkeletonProxy._getOutputWidth = delegate { return 256; };
            MotionSkeletonProxy._getOutputHeight = delegate { return 128; };
            MotionSkeletonProxy._getHighOutputWidth = delegate { return 512; };
            MotionSkeletonProxy._getHighOutputHeight = delegate { return 256; };
            // Preview size, mode and settings change nothing in what the simulation reports.
            MotionSkeletonProxy._EnableHighPreview = delegate(int enable) { };
            MotionSkeletonProxy._setMode = delegate(int mode) { };
            MotionSkeletonProxy._changeSettings = delegate(int setting1, int setting2) { };
            MotionSkeletonProxy._getCaptureFPS = delegate { return _capturing ? CaptureFps : 0f; };

            MotionSkeletonProxy._getBodyX = delegate { return _pose.BodyX; };
            MotionSkeletonProxy._getWidthBody = delegate { return _pose.BodyWidth; };
            MotionSkeletonProxy._getHeadX = delegate { return _pose.HeadX; };
            MotionSkeletonProxy._getHeadY = delegate { return _pose.HeadY; };
            MotionSkeletonProxy._getRHandX = delegate { return _pose.RHandX; };
            MotionSkeletonProxy._getRHandY = delegate { return _pose.RHandY; };
            MotionSkeletonProxy._getLHandX = delegate { return _pose.LHandX; };
            MotionSkeletonProxy._getLHandY = delegate { return _pose.LHandY; };
            MotionSkeletonProxy._getBoundX1 = delegate { return Math.Min(_pose.BodyX - _pose.BodyWidth / 2f, Math.Min(_pose.RHandX, _pose.LHandX)); };
            MotionSkeletonProxy._getBoundX2 = delegate { return Math.Max(_pose.BodyX + _pose.BodyWidth / 2f, Math.Max(_pose.RHandX, _pose.LHandX)); };

            MotionSkeletonProxy._getActBody = delegate(int frames) { return Past(frames).BodyX - _pose.BodyX; };
            MotionSkeletonProxy._getActBodyC = delegate(int frames) { return Past(frames).BodyWidth - _pose.BodyWidth; };
            MotionSkeletonProxy._getActRHandX = delegate(int frames) { return Past(frames).RHandX - _pose.RHandX; };
            MotionSkeletonProxy._getActRHandY = delegate(int frames) { return Past(frames).RHandY - _pose.RHandY; };
            MotionSkeletonProxy._getActLHandX = delegate(int frames) { return Past(frames).LHandX - _pose.LHandX; };
            MotionSkeletonProxy._getActLHandY = delegate(int frames) { return Past(frames).LHandY - _pose.LHandY; };
            MotionSkeletonProxy._getActisRHandUp = delegate(int frames) { return CountUp(frames, true); };
            MotionSkeletonProxy._getActisLHandUp = delegate(int frames) { return CountUp(frames, false); };
            MotionSkeletonProxy._getGlobalActivity = delegate
            {
                Pose last = Past(1);
                return Distance(last.RHandX - _pose.RHandX, last.RHandY - _pose.RHandY) + Distance(last.LHandX - _pose.LHandX, last.LHandY - _pose.LHandY);
            };

            MotionSkeletonProxy._addHotSpot = delegate(float x1, float y1, float x2, float y2)
            {
                _hotSpots[_nextHotSpotId] = new Vector4(x1, y1, x2, y2);
                return _nextHotSpotId++;
            };
            MotionSkeletonProxy._updateHotSpotCoord1 = delegate(int id, float x, float y) { return MoveCorner(id, x, y, true); };
            MotionSkeletonProxy._updateHotSpotCoord2 = delegate(int id, float x, float y) { return MoveCorner(id, x, y, false); };
            MotionSkeletonProxy._removeHotSpot = delegate(int id) { return _hotSpots.Remove(id) ? 1 : 0; };
            MotionSkeletonProxy._testHotSpot = TestHotSpot;
        }

        /// <summary>Stand-in only: the body's centre and width.</summary>
        public static void SetBody(float x, float width)
        {
            _pose.BodyX = x;
            _pose.BodyWidth = width;
        }

        /// <summary>Stand-in only: the head's position.</summary>
        public static void SetHead(float x, float y)
        {
            _pose.HeadX = x;
            _pose.HeadY = y;
        }

        /// <summary>Stand-in only: the right hand's position (a place outside 0..1 is out of view).</summary>
        public static void SetRightHand(float x, float y)
        {
            _pose.RHandX = x;
            _pose.RHandY = y;
        }

        /// <summary>Stand-in only: the left hand's position (a place outside 0..1 is out of view).</summary>
        public static void SetLeftHand(float x, float y)
        {
            _pose.LHandX = x;
            _pose.LHandY = y;
        }

        private static void OnFrameEnded()
        {
            if (!_capturing)
            {
                return;
            }
            _history.Add(_pose);
            if (_history.Count > HistoryLength)
            {
                _history.RemoveAt(0);
            }
        }

        /// <summary>
        /// The pose the given number of camera frames ago (at least one; the oldest one kept when
        /// the capture is younger); the current pose when nothing was captured yet.
        /// </summary>
        private static Pose Past(int frames)
        {
            if (!_capturing || _history.Count == 0)
            {
                return _pose;
            }
            return _history[Math.Max(0, _history.Count - Math.Max(1, frames))];
        }

        /// <summary>
        /// How many of the last frames (the current one and frames - 1 before it) saw the hand
        /// raised, that is above the line a quarter of the way from the head to the image's bottom.
        /// </summary>
        private static int CountUp(int frames, bool right)
        {
            if (!_capturing)
            {
                return 0;
            }
            int count = 0;
            for (int i = 0; i < Math.Max(1, frames); i++)
            {
                int index = _history.Count - i;
                if (index < 0)
                {
                    break;
                }
                Pose p = index == _history.Count ? _pose : _history[index];
                float handY = right ? p.RHandY : p.LHandY;
                if (handY < p.HeadY + (1f - p.HeadY) / 4f)
                {
                    count++;
                }
            }
            return count;
        }

        private static int MoveCorner(int id, float x, float y, bool topLeft)
        {
            Vector4 r;
            if (!_hotSpots.TryGetValue(id, out r))
            {
                return 0;
            }
            _hotSpots[id] = topLeft ? new Vector4(x, y, r.z, r.w) : new Vector4(r.x, r.y, x, y);
            return 1;
        }

        private static float TestHotSpot(int id)
        {
            Vector4 r;
            if (!_capturing || !_hotSpots.TryGetValue(id, out r))
            {
                return 0f;
            }
            float xMin = Math.Min(r.x, r.z), xMax = Math.Max(r.x, r.z);
            float yMin = Math.Min(r.y, r.w), yMax = Math.Max(r.y, r.w);
            float inside = 0f;
            foreach (Vector2 hand in new[] { new Vector2(_pose.RHandX, _pose.RHandY), new Vector2(_pose.LHandX, _pose.LHandY) })
            {
                float w = Math.Min(xMax, hand.x + HandSize / 2f) - Math.Max(xMin, hand.x - HandSize / 2f);
                float h = Math.Min(yMax, hand.y + HandSize / 2f) - Math.Max(yMin, hand.y - HandSize / 2f);
                if (w > 0f && h > 0f)
                {
                    inside += w * h / (HandSize * HandSize);
                }
            }
            return Math.Min(1f, inside);
        }

        private static float Distance(float dx, float dy)
        {
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
