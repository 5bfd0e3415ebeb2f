using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;

namespace Torvalio.XBOX.Common.Helpers
{
    public interface IMessageBoxHelper
    {
        /// <summary>
        /// Shows the message box with a gravitar pointing to the specified playerIndex.
        /// </summary>
        /// <param name="playerIndex">The index of the player to draw a gravitar pointer to (to associate a message box with a specific player).</param>
        void Show(int playerIndex);

        /// <summary>
        /// Shows the message box without the gravitar pointing to a playerIndex.
        /// </summary>
        void Show();

        /// <summary>
        /// Title of the message box.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Text of the message box.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Image icon to display on left side of message box.
        /// </summary> 
        MessageBoxIcon Icon { get; set; }

        /// <summary>
        /// Text for display on the buttons at the bottom.
        /// </summary> 
        List<string> ButtonStrings { get; set; }
    }
}
