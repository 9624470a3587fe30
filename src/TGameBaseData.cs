/*
 * Declares gameplay modes, message identifiers and a serializable struct with one GameObject field
 * per message.
 */
using UnityEngine;


/// <summary>
/// Values are implicit, 0 to 4. Appending a member leaves existing stored values unchanged.
/// </summary>
public enum TGamePlay
{
	Three_of_five,
    Three_of_five_instance,
	Two_of_three,
	/// <summary>
	/// total has value 3; Three_of_seven_instance, declared after it, has 4.
	/// </summary>
	total,
	Three_of_seven_instance
}


/// <summary>
/// Unity stores serialized enum fields by integer, so inserting or reordering members shifts the
/// meaning of saved values.
/// </summary>
[System.Serializable]
public enum TMessageName
{
    ExitGame,
    ExitToShop,
    Replay,
    ProfilesCount,
    ProfileName,
    ProfileEmpty,
    NoProfiles,
    DeleteProfile,
    CoinsLeft,
    ShaderNotSupported,
    Final_0,
    Final_1,
    Final_2,
    BadProfile,
    ProfileNotFound
}


/// <summary>
/// Fifteen fields, one per TMessageName member, but in a different order, so field position does
/// not match the enum value.
/// </summary>
[System.Serializable]
public struct TMessages
{
    public GameObject exitGame;
    public GameObject exitToShop;
    public GameObject replay;
    
    public GameObject deleteProfile;
    public GameObject profilesCount;
    public GameObject profileName;
    public GameObject profileEmpty;
    public GameObject noProfiles;

    public GameObject badProfile;
    public GameObject profileNotFound;

    public GameObject coinsLeft;
    public GameObject shaderNotSupported;
    public GameObject final0;
    public GameObject final1;
    public GameObject final2;
}
