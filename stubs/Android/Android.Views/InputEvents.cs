// Stand-in for Android.Views.MotionEvent, KeyEvent and Keycode (phone stand-in): the touches and keys the phone hands to views.
using System;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, Mask = 255 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; RawX = X = x; Y = y; }

        public MotionEventActions Action { get; }
        public float X { get; }
        public float Y { get; }
        public float RawX { get; }
    }

    public enum Keycode { Unknown = 0, Back = 4, Enter = 66, Del = 67, Search = 84 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; }

        public KeyEventActions Action { get; }
    }
}
