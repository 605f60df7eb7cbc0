// Stand-in for the phone's game controller: Send raises the app's controller event.
using System;
using BrickController2.PlatformServices.GameController;

namespace StandInHost
{
    public class GameControllerService : IGameControllerService
    {
        public event EventHandler<GameControllerEventArgs> GameControllerEvent;

        public void Send(GameControllerEventType eventType, string eventCode, float value)
        {
            GameControllerEvent?.Invoke(this, new GameControllerEventArgs(eventType, eventCode, value));
        }
    }
}
