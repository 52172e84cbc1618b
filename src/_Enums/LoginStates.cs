/*
 * Names the six login screen states, with Nothing as the last.
 */
using System;

[Serializable]
public enum LoginStates
{
    Loading,
    Login,
    NewAccount,
    RecoverPassword,
    NagGuest,
    Nothing
}
