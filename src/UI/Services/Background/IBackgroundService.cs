/*
 * Lets consumers subscribe to application sleep and resume notifications.
 */
using System;

namespace BrickController2.UI.Services.Background
{
    public interface IBackgroundService
    {
        event EventHandler ApplicationSleepEvent;
        event EventHandler ApplicationResumeEvent;
    }
}
