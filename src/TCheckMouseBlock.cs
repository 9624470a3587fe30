/*
 * Enum of eleven mouse-block identifiers, implicitly numbered 0 to 10 in order.
 */
using UnityEngine;


public enum TCheckMouseBlock
{
    All,
    Game,
    Map,
    ChooseProfile,
    EnterName,
    IGM,
    Popup              ,
    Options                ,
    NewGame,
    Credits,
    Awards,                 
}
