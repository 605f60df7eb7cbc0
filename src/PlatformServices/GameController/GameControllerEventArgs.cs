/*
 * Immutable report of one game controller input: whether it is a button or an axis, its code, and
 * its value.
 */
using System;

namespace BrickController2.PlatformServices.GameController
{
    public class GameControllerEventArgs : EventArgs
    {
        public GameControllerEventArgs(GameControllerEventType eventType, string eventCode, float value)
        {
            EventType = eventType;
            EventCode = eventCode;
            Value = value;
        }

        public GameControllerEventType EventType { get; }
        public string EventCode { get; }
        public float Value { get; }
    }
}
