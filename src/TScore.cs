/*
 * Each member's explicit value is a point amount; seven members share 100, so Enum.ToString on 100
 * may return any of them.
 */
using UnityEngine;

public enum TScore
{
    killRune = 25,
    KillSpecialRune = 500,

    asteroidKill = 100,
    scoreImpulse = 750,
    timeImpulse = 50,
    bonusImpulse = 150,
    paintDrop = 100,
    levelBonusActivate = 150,

    spiderKill = 35,
    frogFeed = 175,
    wallAttack = 100,
    rockAttack = 100,
    lavaAttack = 100,
    rootAttack = 100,
    freezedAttack = 100,
    platformAttack = 35,
    segmentFound = 95,
    golemAttack = 225,
}
