/*
 * Serializable struct of prefab references for visual effects, one GameObject per effect except
 * the wall and platform explosions, which are arrays, together with a nine-member explosion-kind
 * enum valued 0 to 8.
 */
using UnityEngine;

[System.Serializable]
public struct TEffectsPrefabs
{
    public GameObject pAsteroid;
    public GameObject pAsteroidExplosion;

    public GameObject pSpecialRunesKiller;
    public GameObject pSpecialRunesKillerExplosion;
    
	public GameObject pTimeImpulse;
    public GameObject pScoreImpulse;
    public GameObject pBonusImpulse;
    public GameObject pPaintDrop;

    public GameObject pBurningRuneExplosion;
    public GameObject pChainLightning;

    public GameObject pTimeRuneImpulse;
    public GameObject pTimeRuneExplosion;

    public GameObject pHolyRuneExplosion;
    public GameObject pHolyRuneLine;

    public GameObject pLavaObjectExplosion;
    public GameObject pRockObjectExplosion;
    
    /// <summary>
    /// These two hold several prefabs each; an empty array holds none, and indexing past its length
    /// throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] pWallObjectExplosions;
    public GameObject[] pPlatformExplosions;
    public GameObject pRootsObjectExplosion;
    public GameObject pSpiderObjectKill;

    public GameObject pFreezeImpulse;
    public GameObject pFreezeImpulseExplosion;
    public GameObject pFreezeObjectExplosion;

    public GameObject pAttackGolemImpulse;
    public GameObject pAttackGolemExplosion;
}



/// <summary>
/// Members get implicit values from 0 to 8, and Unity stores enum fields by integer, so new members
/// belong at the end to keep stored values valid.
/// </summary>
public enum TExplosionKind
{
    Default,
    Asteroid,
    BurningRune, 
    HolyRune,
    ElectricRune,
    TimeRune,
    SpecialRunesKiller,
    FreezeImpulse,
    AttackGolemImpulse,
}
