using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Censored
{
    /// <summary>
    /// A message box waiting to be shown by Error_Show, and the Guide's answer once it is open.
    /// </summary>
    class error
    {
        public PlayerIndex Player;
        public bool Show;
        public bool Requested;
        public string Title;
        public string Text;
        public List<string> Buttons;
        public MessageBoxIcon Alert;
        public IAsyncResult Result;
        /// <summary>
        /// Set after a memory unit is removed, so the LOADING bar is no longer drawn.
        /// </summary>
        public bool No_Load;
    }
}
