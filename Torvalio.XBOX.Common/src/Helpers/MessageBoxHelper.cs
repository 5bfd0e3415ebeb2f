using System;
using System.Collections.Generic;
using Microsoft.Xbox.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Torvalio.XBOX.Common.Helpers
{
    public class MessageBoxHelper : IMessageBoxHelper
    {
        /// <summary>
        /// Create a new instance with no values/default values.
        /// </summary>
        public MessageBoxHelper()
        {
            ButtonStrings = new List<string>();
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public List<string> ButtonStrings { get; set; }

        public void Show(int playerIndex)
        {
            // All three are checked before anything is queued, so a missing value throws at once
            // on the caller's thread instead of later inside the timer.
            if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Text) || ButtonStrings.Count == 0)
            {
                throw new InvalidOperationException("Title, Text, and at least one button string must be set!");
            }
            var messageBox = new MessageBox
                                 {
                                     Title = Title,
                                     Text = Text,
                                     Icon = Icon,
                                     Buttons = ButtonStrings
                                 };


            // Opening is deferred until the guide closes, because a message box cannot open over
            // the system guide.
            NuiGuideHelper.BeginInvokeWhenGuideNotVisible(new Action(() =>
            {
                // Temporary workaround for when the user is engaged and a message box is displayed. Works around Xbox feature 129353.
                // Passes the TrackingId so that the input manager doesn't kill the Kinect hover during the MessageBox - yet still
                // allows kinect hands to engage this MessageBox's handler.
                if (Kinect.CurrentInputModality == InputModality.Mode1 && Kinect.EngagedUserInformation != null)
                {
                    // A PlayerIndex of 254 is treated as not usable, and the caller's playerIndex
                    // is used in its place.
                    messageBox.OpenAsync(Kinect.EngagedUserInformation.TrackingId, Kinect.EngagedUserInformation.PlayerIndex != 254
                                                                                   ? Kinect.EngagedUserInformation.PlayerIndex
                                                                                    : playerIndex);
                }
                else
                {
                    messageBox.OpenAsync(playerIndex);
                }
            }), new object[0]);
        }

        public void Show()
        {
            // Index 0 is passed as the default player.
            Show(0);
        }
    }
}
