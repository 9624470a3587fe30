/*
 * Runs the match-fed bonus orb: each reported match raises a target fill and counts its colour,
 * Update moves the shown fill toward that target and blends the orb colour, and a full orb fires
 * the sphere bonus of every colour matched often enough before draining. animStage is the shared
 * state, 0 while filling and 1 while draining; matches arriving while draining or past full wait
 * in matchSlots until OnEmptyEvent replays them. In Three_of_five_instance, CheckBonusFill can
 * fire a bonus before the orb is full. ActivateBonus spawns each bonus's effect objects, and
 * AttackIceGolem may add an attack on bonus levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class s_BonusOrb : MonoBehaviour
{
    public static s_BonusOrb instance;

    public GameObject fillObj;
    public s_BonusOrb_icon[] icons;
    public Transform targetTr;

    /// <summary>
    /// Renderer.material hands back this renderer's own material instance, so the shader values set
    /// here touch only this orb.
    /// </summary>
    Material fillMaterial;

    /// <summary>
    /// progress is the target fill from 0 to 1 set by DoProgress; realProgress is the shown fill
    /// that Update moves up toward it, or down to 0 while draining.
    /// </summary>
    float progress, realProgress;
    /// <summary>
    /// Blend factor from prevCol to newCol; starting at 1 means no blend runs until SetColor resets
    /// it to 0.
    /// </summary>
    float colChange=1f;

    List<int> matchSlots = new List<int>();

    int animStage;

    /// <summary>
    /// RGB added to the orb colour for each match of the colour with the same index; alpha 0 leaves
    /// the orb's alpha alone. Its six entries bound how many level colours GetProgressColor can
    /// index.
    /// </summary>
    Color[] matchCost = new Color[]
    {
        new Color(1f, 0f, 0f, 0f),
        new Color(0f, 0f, 1f, 0f),
        new Color(0.5f,0.5f,0f, 0f),
        new Color(0f, 1f, 0f, 0f),
        new Color(0.5f, 0f, 0.5f, 0f),
        new Color(0f, 0.5f, 0.5f, 0f),
    };

    /// <summary>
    /// Match count per level colour since the last bonus; TopFill and CheckBonusFill compare these
    /// with the mode's threshold and then clear them.
    /// </summary>
    int[] matchColors;
    Color storeCol, newCol, prevCol;


    Transform tr;

    void Start()
    {
        instance = this;
        this.tr = transform;

        Renderer fillRend = fillObj.GetComponent<Renderer>();
        if (fillRend != null)
        {
            this.fillMaterial = fillRend.material;
            this.progress = 0f;
            this.fillMaterial.SetFloat("_Progress", this.progress);
        }


        // One counter per level colour, so a matchColor given to DoProgress must be below this
        // length.
        int len = s_LevelOptions.instance.colors.Length;
        matchColors = new int[len];
        
        storeCol = new Color(0f, 0f, 0f, 1f);

        // Each of the six sphere bonuses shows its coloured icon once bought (level 1 or more) and
        // the grey one otherwise.
        for (int i = 0; i < 6; i++)
        {
            int level = s_Player.GetSphereBonusLevel(i); 
            if (level >= 1)
            {
                icons[i].iconObj.SetActive(true);
                icons[i].iconObj_gs.SetActive(false);
            }else
            {
                icons[i].iconObj.SetActive(false);
                icons[i].iconObj_gs.SetActive(true);
            }

        }

        this.animStage = 0;
    }

    /// <summary>
    /// Starts from the material's current colour, so a target set mid-blend continues from where
    /// the colour is now.
    /// </summary>
    void SetColor(Color iCol)
    {
        this.newCol = iCol;
        this.prevCol = this.fillMaterial.GetColor("_Color");
        this.colChange = 0f;
    }

    void Update()
    {
        switch (this.animStage)
        {
            case 0:

                // Speed is 0.1 plus (1 - realProgress/progress) times bonusOrbFillSpeed, fastest
                // when far behind and slower near the target; e.g. target 0.4 with 0.1 shown gives
                // 0.1 + 0.75 × bonusOrbFillSpeed. A full target fills three times as fast.
                if (this.realProgress < this.progress)
                {
                    float div = 0.1f;
                    if (this.progress > 0f)
                    {
                        div = this.realProgress / this.progress;
                    }

                    float speed = 0.1f + (1f - div) * s_Const.bonusOrbFillSpeed;

                    if (this.progress >= 1f)
                    {
                        speed *= 3f;
                    }

                    this.realProgress += Time.deltaTime * speed;

                    if (this.realProgress >= this.progress)
                    {
                        // Snaps to the target so it is never overshot; reaching a full target is
                        // what fires TopFill and starts draining.
                        this.realProgress = this.progress;

                        if (this.progress >= 1f)
                        {
                            this.TopFill();
                        }
                    }

                    // The shader gets 0.1 plus 0.9 of the fill, so the orb never looks empty while
                    // filling: 0 shows as 0.1 and 0.5 as 0.55.
                    float progr = 0.1f + this.realProgress * 0.9f;

                    this.fillMaterial.SetFloat("_Progress", progr);
                }

                if (this.colChange < 1f)
                {
                    if (this.colChange >= 1f)
                    {
                        this.colChange = 1f;
                    }

                    this.colChange += Time.deltaTime * s_Const.bonusOrbMixSpeed;
                    // Color.Lerp clamps its factor, so a colChange past 1 on the last step still
                    // lands exactly on newCol.
                    this.fillMaterial.SetColor("_Color", Color.Lerp(this.prevCol, this.newCol, this.colChange)); 
                }
				
                break;


            case 1:

                // Draining speed is 0.15 plus realProgress times bonusOrbDownSpeed, so the orb
                // empties fastest when full; the fill goes to the shader without the 0.1 floor, so
                // it empties completely.
                if (this.realProgress > 0f)
                {
                    float speed = 0.15f + this.realProgress * s_Const.bonusOrbDownSpeed;

                    this.realProgress -= Time.deltaTime * speed;
                    if (this.realProgress <= 0f)
                    {
                        this.fillMaterial.SetFloat("_Progress", 0f);
                    }else
                    {
                        this.fillMaterial.SetFloat("_Progress", this.realProgress);
                    }
                }else
                {
                    // The reset runs one frame after the fill reaches 0, and only then are queued
                    // matches replayed.
                    this.progress = 0f;
                    this.realProgress = 0f;

                    this.OnEmptyEvent();
                }

                break;
        }
    }

    /// <summary>
    /// Called with the level colour index of each match. Nothing happens until at least one sphere
    /// bonus is bought, and while draining the match is only queued.
    /// </summary>
    public void DoProgress(int matchColor)
    {
        if (!s_Player.AtleastOneSphereBonusPurchased())
        {
            return;
        }


        int sphereLevel = s_Player.GetSphereBonusLevel(matchColor);


        if (animStage == 0)
        {
            // Each match adds 0.335 in Two_of_three and 0.2 otherwise. In Two_of_three the third
            // match gives 1.005, so it is clamped to 1 and queued instead of counted, leaving two
            // counted matches for TopFill to test.
            if (s_Const.GamePlay == TGamePlay.Two_of_three)
            {
                this.progress += 0.335f;
            }else
            {
                this.progress += 0.2f;
            }


            if (this.progress <= 1f)
            {
                this.matchColors[matchColor] += 1;

                SetColor(GetProgressColor());

                // Only bought bonuses get their icon refreshed here; the resets in TopFill and
                // CheckBonusFill refresh every icon.
                if (sphereLevel > 0)
                {
                    UpdateBonusIcon(matchColor);
                }
            }else
            {
                this.progress = 1f;
                matchSlots.Add(matchColor);
            }
        }else
        if (animStage == 1)
        {
            matchSlots.Add(matchColor);
        }

        // Only while not yet full; a full orb is left to TopFill.
        if (s_Const.GamePlay == TGamePlay.Three_of_five_instance)
        {
            if (this.progress < 0.999f)
            {
                CheckBonusFill();
            }
        }
    }

    /// <summary>
    /// Fires once the shown fill reaches a full target. Every colour meeting the mode's count (3,
    /// or 2 in Two_of_three) triggers its bonus if bought and an ice golem attack either way; then
    /// all counts and icons reset, the hotline alpha drops to 0.37 and draining begins.
    /// </summary>
    void TopFill()
    {
        if (animStage == 0)
        {
            int colorsActiveCount=0;
            for (int i=0, l=this.matchColors.Length; i<l; i++)
            {
                if (this.matchColors[i] >= 1)
                {
                    colorsActiveCount += 1;
                }

                if ((this.matchColors[i] >= 3 && s_Const.GamePlay == TGamePlay.Three_of_seven_instance) || (this.matchColors[i] >= 3 && s_Const.GamePlay == TGamePlay.Three_of_five_instance) || (this.matchColors[i] >= 2 && s_Const.GamePlay == TGamePlay.Two_of_three))
                {
                    if (s_Player.GetSphereBonusLevel(i) >= 1)
                    {
                        this.ActivateBonus(i);
                    }

                    AttackIceGolem();
                }

                this.matchColors[i] = 0;
                UpdateBonusIcon(i);
            }

            Color hlCol = this.fillMaterial.GetColor("_HotlineColor");
            this.fillMaterial.SetColor("_HotlineColor", new Color(hlCol.r, hlCol.g, hlCol.b, 0.37f));

            animStage = 1;
        }
    }


    /// <summary>
    /// Any colour with three matches and a bought bonus fires at once, whatever the fill; unlike
    /// TopFill, an unbought colour fires nothing here, not even the golem attack.
    /// </summary>
    void CheckBonusFill()
    {
        bool isOn = false;

        if (animStage == 0)
        {
            int colorsActiveCount=0;

            for (int i=0, l=this.matchColors.Length; i<l; i++)
            {
                if (this.matchColors[i] >= 3 && s_Player.GetSphereBonusLevel(i) >= 1)
                {
                    ActivateBonus(i);
                    AttackIceGolem();
                    isOn = true;
                }
            }


            // Once a bonus fires, every colour resets, as in TopFill, since the orb drains.
            if (isOn)
            {
                for (int i=0, l=this.matchColors.Length; i<l; i++)
                {
                    this.matchColors[i] = 0;
                    UpdateBonusIcon(i);
                }

                Color hlCol = this.fillMaterial.GetColor("_HotlineColor");
                this.fillMaterial.SetColor("_HotlineColor", new Color(hlCol.r, hlCol.g, hlCol.b, 0.37f));

                animStage = 1;
            }
        }
    }



    /// <summary>
    /// Returns to filling with a black base colour and brightened hotline, then replays queued
    /// matches; they are taken out of matchSlots first, so an entry queued again during replay
    /// stays for the next empty orb.
    /// </summary>
    void OnEmptyEvent()
    {
        this.animStage = 0;

        this.storeCol = new Color(0f, 0f, 0f, 1f);
        this.newCol = new Color(0f, 0f, 0f, 1f);
        this.prevCol = new Color(0f, 0f, 0f, 1f);

        Color hlCol = this.fillMaterial.GetColor("_HotlineColor");
        this.fillMaterial.SetColor("_HotlineColor", new Color(hlCol.r, hlCol.g, hlCol.b, 0.87f));


        List<int> slots = new List<int>(matchSlots);
        matchSlots.Clear();
        for (int i=0, l=slots.Count; i<l; i++)
        {
            DoProgress(slots[i]);
        }
    }

    
    /// <summary>
    /// Spawns the effect of sphere bonus 0 to 5 on the current level and plays its sound; other
    /// indices do nothing. Counts come from s_Player.GetUpgradeValue.
    /// </summary>
    public void ActivateBonus(int bonusIndex)
    {
        s_Level level = s_Level.instance;

        switch (bonusIndex)
        {
            //---- 0) Asteroids KILLERS
            case 0:

                List<TPoint> points0 = level.GetRandomPoints(s_Player.GetUpgradeValue(0), false, -1, -1, false, s_Player.GetUpgradeValue(12));
                for (int i = 0, l=points0.Count; i<l; i++)
                {
                    //--- CREATE IMPULSE
                    GameObject impulseObj = Instantiate(s_Prefabs.instance.effects.pAsteroid);

                    impulseObj.transform.parent = level.transform;
                    impulseObj.name = "asteroidObj_" + i;

                    int pX = points0[i].X;
                    int pY = points0[i].Y;

                    // Launches are staggered by i/7 seconds, so the third asteroid starts about
                    // 0.29 s after the first.
                    float delay = ((float)i) / 7f;

                    s_Asteroid asteroidImpulse = impulseObj.GetComponent<s_Asteroid>();
                    asteroidImpulse.StartFlying(pX, pY, delay);
                }

                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                break;

            //----- 1) TIME IMPULSE
            case 1:
                TPoint runeTarget = level.GetRandomSpecialRune();
                // With no special rune found, nothing is spawned and no sound plays.
                if (runeTarget != null)
                {
                    GameObject impulseObj = Instantiate(s_Prefabs.instance.effects.pSpecialRunesKiller);

                    impulseObj.transform.parent = level.transform;
                    impulseObj.transform.position = new Vector3(-5.12f, -1.78f, 0f);
                    impulseObj.name = "timeImpulseObj_";

                    s_SpecialRunesKiller specialRuneKiller = impulseObj.GetComponent<s_SpecialRunesKiller>();
                    specialRuneKiller.StartMoving(runeTarget);
                    s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                }

                break;

            //---- 2) SCORE IMPULSE
            case 2:
                int scoreImpulseCount = s_Player.GetUpgradeValue(4);

                Vector3 from = this.targetTr.position;
                Vector3 to = new Vector3(-6.5f, 4.5f, 0f);
                Vector3 scoreFrom = s_Game.instance.scorePanel.transform.position;

                // Each impulse flies from the orb via a fixed point to the score panel, starting i
                // × scoreImpulseDelay after the first.
                for (int i=0; i<scoreImpulseCount; i++)
                {
                    GameObject impulseObj = Instantiate(s_Prefabs.instance.effects.pScoreImpulse, from, Quaternion.identity);

                    impulseObj.transform.parent = s_Level.instance.transform;
                    impulseObj.name = "timeScoreObj_" + i;

                    s_ScoreImpulse scoreImpulse = impulseObj.GetComponent<s_ScoreImpulse>();
                    scoreImpulse.StartMoving(from, to, scoreFrom, ((float)i) * s_Const.scoreImpulseDelay);
                }
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                break;

            //---- 3) -7 s
            case 3:
                GameObject impulseObj1 = Instantiate(s_Prefabs.instance.effects.pTimeImpulse);

                impulseObj1.transform.parent = level.transform;
                impulseObj1.transform.position = targetTr.position;
                impulseObj1.name = "timeImpulseObj_";

                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                break;

            //----- 4) BONUS IMPULSE
            case 4:
                int crazyCount = s_Player.GetUpgradeValue(13);

                List<TPoint> crazyPoints = level.GetRandomPoints(crazyCount, true);
                // GetRandomPoints may return fewer points than asked for, so the loop count is cut
                // to what came back; the paint drop does the same.
                if (crazyPoints.Count < crazyCount)
                {
                    crazyCount = crazyPoints.Count;
                }

                for (int i=0; i<crazyCount; i++)
                {
                    TPoint target = crazyPoints[i];

                    if (target != null)
                    {
                        Vector3 from2 = this.targetTr.position;
                        Vector3 to2;
                        float delta = Random.Range(-1.5f, 1.5f);
                         
                        // Rows up to 3 route the impulse through a waypoint at y 5, higher rows
                        // through one at y -5, each moved by up to 1.5 at random.
                        if (target.Y <= 3)
                        {
                            to2 = new Vector3(-3.5f, 5f + delta, 0f);
                        }else
                        {
                            to2 = new Vector3(-3.5f, -5f + delta, 0f); 
                        }

                        Vector3 bonusTo = level.Level[target.X, target.Y].tr.position;


                        GameObject bonusImpulseObj = Instantiate(s_Prefabs.instance.effects.pBonusImpulse, from2, Quaternion.identity);

                        bonusImpulseObj.transform.parent = s_Level.instance.transform;
                        bonusImpulseObj.name = "bonusScoreObj_" + i;

                        s_BonusImpulse bonusImpulse = bonusImpulseObj.GetComponent<s_BonusImpulse>();
                        bonusImpulse.StartMoving(target, from2, to2, bonusTo, ((float)i) * s_Const.bonusImpulseDelay);
                    }
                }
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                break;

            //---- 5) PAINT DROP
            case 5:
                // One random colour is picked and passed both to GetRandomPoints and to every
                // drop.
                int paintColor = level.GetRandomColor(null);

                int paintDropCount = s_Player.GetUpgradeValue(5);
                List<TPoint> points = level.GetRandomPoints(paintDropCount, true, paintColor);

                if (points.Count < paintDropCount)
                {
                    paintDropCount = points.Count;
                }

                for (int i=0; i<paintDropCount; i++)
                {
                    TPoint target = points[i];

                    if (target != null)
                    {
                        Vector3 from2 = this.targetTr.position;
                        Vector3 to2 = new Vector3(2.4f, 11f, 0f);
                        Vector3 targ2 = level.Level[target.X, target.Y].tr.position;

                        GameObject paintDropObj = Instantiate(s_Prefabs.instance.effects.pPaintDrop, from2, Quaternion.identity);

                        paintDropObj.transform.parent = s_Level.instance.transform;
                        paintDropObj.name = "paintDropObj_" + i;

                        s_PaintDrop paintDrop = paintDropObj.GetComponent<s_PaintDrop>();
                        paintDrop.StartMoving(target, from2, to2, targ2, ((float)i) * s_Const.paintDropDelay, paintColor);
                    }
                }

                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_sphereBonus_activate[bonusIndex]);
                break;
        }
    }


    /// <summary>
    /// Acts only on a bonus level with both the task and the golem present, and only when the golem
    /// can be attacked; otherwise nothing happens.
    /// </summary>
    public void AttackIceGolem()
    {
        s_Task1_4 task1_4 = s_Task1_4.instance;
        s_IceGolem golem = s_IceGolem.instance;
        bool isBonusLevel = s_LevelOptions.instance.bonusLevel;

        if (isBonusLevel && task1_4 != null && golem != null)
        {
            if (golem.CanAttack())
            {
                GameObject impulseObj = Instantiate(s_Prefabs.instance.effects.pAttackGolemImpulse);

                impulseObj.transform.position = new Vector3(-5.12f, -1.78f, 0f);
                impulseObj.name = "attackGolemImpulseObj";

                s_AttackGolemImpulse attackGolemImpulse = impulseObj.GetComponent<s_AttackGolemImpulse>();
                attackGolemImpulse.StartMoving();

                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_iceGolem_attackMagic);
            }
        }
    }

    /// <summary>
    /// Sums matchCost weighted by each colour's count onto black. If any RGB part reaches 1, the
    /// colour is scaled so its largest part is 0.5, and alpha is forced to 1. E.g. two red and one
    /// blue match give (2, 0, 1), scaled to (0.5, 0, 0.25); one match of colour 2 gives (0.5, 0.5,
    /// 0), left as is.
    /// </summary>
    Color GetProgressColor()
    {
        Color col;
        col = new Color();

        int len = this.matchColors.Length;

        this.storeCol = new Color(0f, 0f, 0f, 1f);

        for (int i=0; i<len; i++)
        {
            this.storeCol += (this.matchCost[i] * (float)this.matchColors[i]);
        }

        float maxComp = this.storeCol.maxColorComponent;

        if (maxComp >= 1f)
        {
            col = (this.storeCol / maxComp) * 0.5f;
        }else
        {
            col = this.storeCol;
        }

        col = new Color(col.r, col.g, col.b, 1f);

        return col;
    }


    /// <summary>
    /// Shows the colour's current count on its icon; a negative index is ignored.
    /// </summary>
    void UpdateBonusIcon(int colorIndex)
    {
        if (colorIndex >= 0)
        {
            icons[colorIndex].SetLevel(matchColors[colorIndex]);
        }
    }


    /// <summary>
    /// Returns 0 instead of dividing by zero.
    /// </summary>
    float divZero(float a, float b)
    {
        if (b == 0f)
        {
            return 0f;
        }else
        {
            return a / b;
        }
    }


}
