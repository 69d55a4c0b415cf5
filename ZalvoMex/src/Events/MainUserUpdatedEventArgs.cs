/*
 * Event data pairing the updated main user with the user's sign-in state.
 */
using System;
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Events
{
    public class MainUserUpdatedEventArgs : EventArgs
    {
        private readonly MainUser _mainUser;

        private readonly UserSignInState _signInState;
    }
}
