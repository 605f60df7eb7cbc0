/*
 * Raises the application sleep and resume events when asked; if nothing has subscribed, a fire
 * call does nothing.
 */
using System;

namespace BrickController2.UI.Services.Background
{
    public class BackgroundService : IBackgroundService
    {
        public event EventHandler ApplicationSleepEvent;
        public event EventHandler ApplicationResumeEvent;

        public void FireApplicationSleepEvent()
        {
            ApplicationSleepEvent?.Invoke(this, EventArgs.Empty);
        }

        public void FireApplicationResumeEvent()
        {
            ApplicationResumeEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
