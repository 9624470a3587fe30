/*
 * Owns the match-three board: a width-by-height grid of s_LevelObject cells filled from this
 * object's children. It also keeps pools of swap, drop and kill helper objects, reused by taking
 * the first inactive one. Start runs in a fixed order: color weights, the coordinate list, the
 * grid and pools, random fill of placeholder cells, then up to ten reshuffles while no move
 * exists. During play, other code raises the public counters while effects run, and
 * CheckForDropObjects drops and moves cells only when CanDoSomething finds those it reads at zero
 * or below. The random helpers weight colors and object types by level options and current counts,
 * and the ring searches pick a random cell among the closest matches.
 */
using System.Collections.Generic;
using UnityEngine;
using F = s_Func;

public class s_Level : MonoBehaviour
{
    // this is singleton class
    public static s_Level instance;    
        
    // sizes
    public int width = 8;
    /// <summary>
    /// Both sizes are read only when Start builds Level and levRandomCoords; changing them
    /// afterwards leaves those arrays at the old size.
    /// </summary>
    public int height = 8;

    // level
    public s_LevelObject[,] Level;
    /// <summary>
    /// Source of drop chances, caps, color weights and the dynamic color switch; Start reads the
    /// time limit through s_LevelOptions.instance instead.
    /// </summary>
    public s_LevelOptions sLevOpt;    
    
    // bonus for match (chosen by player)
    public TPoint bonusForMatch = new TPoint(-1, -1);

    // placeholder for ckecked object
    [HideInInspector]
    public TPoint checkedObject = new TPoint(-1, -1);

    // swap obj & drop obj
    [HideInInspector]
    public int specialRunesCount;
    /// <summary>
    /// These public counts are changed by other code as effects start and end. CanDoSomething
    /// treats killed, dropped, swapped, sphere bonus, explosion, flying segment and freeze impulse
    /// counts above zero as work still running.
    /// </summary>
    [HideInInspector]
    public int dropedObjectsCount;
    [HideInInspector]
    public int swapedObjectsCount;
    [HideInInspector]
    public int killedObjectsCount;
    [HideInInspector]
    public int flyingSegments;
    [HideInInspector]
    public int flyingSpecialRunes;
    [HideInInspector]
    public int sphereBonusObjectsCount;
    [HideInInspector]
    public int explosionsCount;
    /// <summary>
    /// CalculateObjectTypes resets the lava, rock, spider, freeze and special rune counts and
    /// recounts them from the grid; GetRandomObjectType scales drop chances by them.
    /// </summary>
    [HideInInspector]
    public int lavaObjectsCount;
    [HideInInspector]
    public int rockObjectsCount;
    [HideInInspector]
    public int freezeObjectsCount;
    [HideInInspector]
    public int freezeImpulseCount;   
    [HideInInspector]
    public int spiderObjectsCount;

    /// <summary>
    /// Pools built in InitializeLevel outside editor mode; an entry counts as free while its
    /// GameObject is inactive.
    /// </summary>
    [HideInInspector]
    public s_SwapObject[] swapedObjects;
    [HideInInspector]
    public s_DropObject[] dropedObjects;
    [HideInInspector]
    public s_KilledObject[] killedObjects;
    public Transform shuffleDummyTr;

    private Transform tr;

    // slots
    private int swapedObjectsSlotSize = 16;
    /// <summary>
    /// At most 16 swaps, 128 drops and 128 kills can be active at once; when every entry of a pool
    /// is active its GetFree method returns null.
    /// </summary>
    private int dropedObjectsSlotSize = 128;
    private int killedObjectsSlotSize = 128;

    /// <summary>
    /// Holds every board coordinate once, listed column by column; RandomizeLevel passes it through
    /// F.Shuffle and visits placeholder cells in the resulting order.
    /// </summary>
    private TPoint[] levRandomCoords;

    private bool isDynamicColorNow = false;   // true - shuffled level colors, false - level colors as they are
    private int dynColorTimer = 0;                 // dynamic color timer
    /// <summary>
    /// Each entry is a weight for the color with that index, copied from sLevOpt.colors; in the
    /// shuffled phase the same weights sit at other indices.
    /// </summary>
    private int[] colors;             // colors for filling level (dynamic changes)
    /// <summary>
    /// Start replaces this through SetNextDynamicColor, so the initial value only matters if
    /// IncreaseDynamicColor runs before Start.
    /// </summary>
    private int nextDynColor = 777;           // next step to refresh color states    
    
    private void Start()
    {
        s_Common.isStartGameAnimNow = true;

        instance = this;
        tr = transform;

        // calculate next dynamic color state
        SetNextDynamicColor();

        // initialize shuffling coords
        InitializeLevelRandomCoords();

        // Grid and pools are built before RandomizeLevel, which needs both Level and the
        // coordinate list from the line above; in editor mode cells stay as placed.
        InitializeLevel();
        if (!s_Common.editorMode)
        {
            RandomizeLevel();
        }

        s_Watches.instance.SetLevelTime(s_LevelOptions.instance.time);

        if (s_guiLevelPanel.instance != null)
        {
            s_guiLevelPanel.instance.Level = sLevOpt.level;
        }
        if (s_Game.instance != null)
        {
            s_Game.instance.InitializeUnderlay();
        }

        // check if there at least one possible move and if not - shuffle level
        if (!s_Common.editorMode && s_Algorithms.instance != null)
        {
            // Shuffles until the board has a move, at most ten times.
            int maxCyclesCount = 10;
            // A check comes before each shuffle: if the first check passes nothing is shuffled,
            // and the result of the tenth shuffle is kept without a further check.
            for (int i = 0; i < maxCyclesCount; i++)
            {
                if (!s_Algorithms.instance.AtLeastOneMove())
                {
                    ImmidiateShuffle();
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Cells come from GetComponentsInChildren, whose default form skips inactive children, and are
    /// laid out row by row: child k goes to x = k % width, y = k / width, so with width 8 child 10
    /// becomes (2,1). With fewer children than width*height the remaining cells stay null, and
    /// extra children are ignored. Each cell gets its coordinates before InitializeObject runs.
    /// </summary>
    public void InitializeLevel()
    {
        // initialize
        Level = new s_LevelObject[width, height];
        s_LevelObject[] los = GetComponentsInChildren<s_LevelObject>();
        int losLen = los.Length;
        int counter = 0;
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                if (counter < losLen)
                {
                    Level[ix, iy] = los[counter];
                    Level[ix, iy].pX = ix;
                    Level[ix, iy].pY = iy;
                    Level[ix, iy].InitializeObject();

                    counter++;
                }
            }
        }

        // In editor mode the pool arrays stay null, so the slot getters and SwapObjects must not
        // be used there.
        if (!s_Common.editorMode)
        {
            // initialize swapping objects
            swapedObjects = new s_SwapObject[swapedObjectsSlotSize];
            // Each pooled object is parented to the board and deactivated, which marks it free for
            // GetFreeSwapedSlot and its siblings.
            for (int i = 0; i < swapedObjectsSlotSize; i++)
            {
                // instantiate prefab
                GameObject go = Instantiate(s_Prefabs.instance.pSwapObject.gameObject);
                swapedObjects[i] = go.GetComponent<s_SwapObject>();

                // apply parent
                swapedObjects[i].transform.parent = tr;

                // change name
                swapedObjects[i].name = "swapObj_" + i;

                // disable
                swapedObjects[i].gameObject.SetActive(false);
            }

            // initialize droping objects
            dropedObjects = new s_DropObject[dropedObjectsSlotSize];
            for (int i = 0; i < dropedObjectsSlotSize; i++)
            {
                // instantiate prefab
                GameObject go = Instantiate(s_Prefabs.instance.pDropObject.gameObject);
                dropedObjects[i] = go.GetComponent<s_DropObject>();

                // apply parent
                dropedObjects[i].transform.parent = tr;

                // change name
                dropedObjects[i].name = "dropObj_" + i;

                // disable
                dropedObjects[i].gameObject.SetActive(false);
            }

            // initialize killed objects
            killedObjects = new s_KilledObject[killedObjectsSlotSize];
            for (int i = 0; i < killedObjectsSlotSize; i++)
            {
                // instantiate prefab
                GameObject go = Instantiate(s_Prefabs.instance.pKillObject.gameObject);
                killedObjects[i] = go.GetComponent<s_KilledObject>();

                // apply parent
                killedObjects[i].transform.parent = tr;

                // change name
                killedObjects[i].name = "killObj_" + i;

                // disable
                killedObjects[i].gameObject.SetActive(false);
            }
        }
    }   // InitializeLevel    

    /// <summary>
    /// Works in two passes over placeholder cells of kind 9. Type counts are refreshed first,
    /// because GetRandomObjectType scales chances by them. The first pass calls
    /// InitialRandomizeType in the order from levRandomCoords; the second, in grid order, calls
    /// InitialRandomize on each cell still of kind 9.
    /// </summary>
    public void RandomizeLevel()
    {
        // shuffle level
        CalculateObjectTypes();

        F.Shuffle(ref levRandomCoords);
        for (int i = 0, max=levRandomCoords.Length; i < max; i++)
        {
            var lev = Level[levRandomCoords[i].X, levRandomCoords[i].Y];
            if (lev.kind == 9)   // 9 - random things :)
            {
                lev.InitialRandomizeType();
            }
        }

        // finally, all "random" objects receive they's kind
        for (int ix = 0; ix < width; ix++)
        {
            for (int iy = 0; iy < height; iy++)
            {
                // Cells whose kind the first pass changed away from 9 are skipped here.
                if (Level[ix, iy].kind == 9)
                {
                    Level[ix, iy].InitialRandomize();
                }
            }
        }
    }

    /// <summary>
    /// Resets five type counters and recounts them over the whole grid; each cell adds to at most
    /// one, and the other public counters are left untouched.
    /// </summary>
    private void CalculateObjectTypes()
    {
        specialRunesCount = 0;
        lavaObjectsCount = 0;
        rockObjectsCount = 0;
        spiderObjectsCount = 0;
        freezeObjectsCount = 0;

        for (int ix = 0; ix < width; ix++)
        {
            for (int iy = 0; iy < height; iy++)
            {
                var objType = Level[ix, iy].type;

                if (objType == TObjectType.SpecialRune)
                    specialRunesCount++;
                else if (objType == TObjectType.Lava)
                    lavaObjectsCount++;
                else if (objType == TObjectType.Rock)
                    rockObjectsCount++;
                else if (objType == TObjectType.SpiderObject)
                    spiderObjectsCount++;
                else if (objType == TObjectType.FreezedObject)
                    freezeObjectsCount++;
            }
        }
    }

    /// <summary>
    /// Fills width*height points column by column: with height 8, index k holds (k / 8, k % 8). It
    /// must run before RandomizeLevel reads the list.
    /// </summary>
    private void InitializeLevelRandomCoords()
    {
        int k = 0;

        levRandomCoords = new TPoint[width * height];
        for (int ix = 0; ix < width; ix++)
        {
            for (int iy = 0; iy < height; iy++)
            {
                levRandomCoords[k] = F.Point(ix, iy);
                k++;
            }
        }
    }    

    /// <summary>
    /// Weighted pick of a color index. Index i gets the half-open range [sum of earlier weights,
    /// that sum plus its weight), where the weight is colors[i], or 0 when i is missing from
    /// availableColors; null allows all. Example: colors {3,0,5} and available {0,2} give [0,3),
    /// [3,3), [3,8), so a draw of 4 returns 2. Zero-weight indices have empty ranges and are never
    /// picked by the draw.
    /// </summary>
    public int GetRandomColor(List<int> availableColors)
    {
        int len = colors.Length;
        // Uniform fallback, returned only when no range holds the draw, as when every weight is 0.
        int ind = UnityEngine.Random.Range(0, len);

        TLine[] pc = new TLine[len];
        int counter = 0;
        for (int i = 0; i < len; i++)
        {
            int weight = colors[i];
            if (availableColors != null)
            {
                if (!availableColors.Contains(i))
                {
                    weight = 0;
                }
            }

            pc[i] = new TLine(0, 0);
            pc[i].A = counter;
            counter += weight;
            pc[i].B = counter;
        }
        int rnd = UnityEngine.Random.Range(0, counter);
        for (int i = 0; i < len; i++)
        {
            if ((rnd >= pc[i].A) && (rnd < pc[i].B))
            {
                ind = i;
                break;
            }
        }

        return ind;
    }

    /// <summary>
    /// Weighted pick of an object type. The index of the col entry whose [A, B) holds the draw is
    /// cast to TObjectType, so the order of the AddIntervalF calls lines the chances up with the
    /// enum values. The calls passing 0f hold positions and get no share of lastDrop.
    /// </summary>
    public TObjectType GetRandomObjectType(bool onlyBonuses)
    {
        var defaultType = TObjectType.Rune;

        // create collection
        var col = new List<TLineF>();
        var lastDrop = 0f;

        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.simpleRunes.dropChance, onlyBonuses);

        // The special rune chance falls linearly as more special runes are on the board: with max
        // 4, counts 0, 2 and 4 give factors 2.0, 1.5 and 1.0. Once the count reaches max, the last
        // argument turns true, as it does whenever onlyBonuses is set.
        var kSp = 2f - (float)specialRunesCount / (float)sLevOpt.specialRunes.max;
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.specialRunes.dropChance * kSp,
                       onlyBonuses || ((specialRunesCount < sLevOpt.specialRunes.max) ? false : true));

        // These four bonus runes keep their plain chance, with no count scaling and no onlyBonuses
        // flag.
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.burningRunes.dropChance);
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.holyRunes.dropChance);
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.electricRunes.dropChance);
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.timeRunes.dropChance);

        // Lava uses the same linear scaling and cap as special runes, with the lava count and max.
        var kLo = 2f - (float)lavaObjectsCount / (float)sLevOpt.lavaObjects.max;
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.lavaObjects.dropChance * kLo,
                       onlyBonuses || ((lavaObjectsCount < sLevOpt.lavaObjects.max) ? false : true));

        // ice block removed
        F.AddIntervalF(ref col, ref lastDrop, 0f);

        // Spiders use the same scaling and cap, with the spider count and max.
        var kSpiders = 2f - (float)spiderObjectsCount / (float)sLevOpt.spiderObjects.max;
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.spiderObjects.dropChance * kSpiders,
                       onlyBonuses || ((spiderObjectsCount < sLevOpt.spiderObjects.max) ? false : true));

        // Rocks use the same scaling and cap, with the rock count and max.
        var kRo = 2f - (float)rockObjectsCount / (float)sLevOpt.rockObjects.max;
        F.AddIntervalF(ref col, ref lastDrop, sLevOpt.rockObjects.dropChance * kRo,
                       onlyBonuses || ((rockObjectsCount < sLevOpt.rockObjects.max) ? false : true));

        F.AddIntervalF(ref col, ref lastDrop, 0f);
        F.AddIntervalF(ref col, ref lastDrop, 0f);

        // let's choose!
        var max = col.Count;
        // Float Range includes its upper bound, so a draw equal to lastDrop matches no half-open
        // entry and defaultType is returned; the same happens when lastDrop is 0.
        float rnd = UnityEngine.Random.Range(0f, lastDrop);
        
        for (int i = 0; i < max; i++)
        {
            if ((rnd >= col[i].A) && (rnd < col[i].B))
            {
                return (TObjectType)i;
            }
        }

        return defaultType;
    }

    /// <summary>
    /// The int Range excludes 4, so the four cases are equally likely; the initial value is only
    /// the declaration's default.
    /// </summary>
    public TObjectType GetRandomBonusTypeForPurpleImpulse()
    {
        var objType = TObjectType.BurningRune;

        int ind = UnityEngine.Random.Range(0, 4);
        switch (ind)
        {
            case 0: objType = TObjectType.BurningRune; break;
            case 1: objType = TObjectType.HolyRune; break;
            case 2: objType = TObjectType.ElectricRune; break;
            case 3: objType = TObjectType.TimeRune; break;
        }

        return objType;
    }

    /// <summary>
    /// Counts one step per call while the level enables dynamic colors. When the count reaches
    /// nextDynColor, the phase flips between plain and shuffled weights and a new phase length is
    /// drawn. Example: with a plain phase length of 12, the twelfth call switches to shuffled
    /// weights.
    /// </summary>
    public void IncreaseDynamicColor()
    {
        if (!sLevOpt.dynamicColor) return;

        dynColorTimer++;
        if (dynColorTimer >= nextDynColor)
        {
            dynColorTimer = 0;

            isDynamicColorNow = !isDynamicColorNow;
            SetNextDynamicColor();
        }
    }

    /// <summary>
    /// Rebuilds colors as a fresh copy of sLevOpt.colors and reorders only that copy in the
    /// shuffled phase. Because int Range excludes its upper bound, plain phases last 10 to 13 calls
    /// of IncreaseDynamicColor and shuffled phases 4 to 6.
    /// </summary>
    private void SetNextDynamicColor()
    {
        if (!isDynamicColorNow)
        {
            // colors from level            
            int max = sLevOpt.colors.Length;
            colors = new int[max];
            for (int i = 0; i < max; i++)
            {
                colors[i] = sLevOpt.colors[i];
            }

            nextDynColor = 10 + UnityEngine.Random.Range(0, 4);
        }
        else
        {
            // shuffled colors from level
            int max = sLevOpt.colors.Length;
            colors = new int[max];
            for (int i = 0; i < max; i++)
            {
                colors[i] = sLevOpt.colors[i];
            }

            F.Shuffle(ref colors);

            nextDynColor = 4 + UnityEngine.Random.Range(0, 3);
        }
    }

    /// <summary>
    /// Clears the hint, hands both cells to pooled swap objects and hides the real cells. B's swap
    /// object is started first because A's StartSwap receives it. Free means inactive, so the
    /// second GetFreeSwapedSlot returns a different slot only if the first one is active by then.
    /// </summary>
    public void SwapObjects(s_LevelObject obj_A, s_LevelObject obj_B, bool iBackSwap)
    {
        s_Hint.Reset();

        // get free swaped slot and run replacing action with second object
        s_SwapObject swO_B = GetFreeSwapedSlot();
        swO_B.AssignObject(obj_B);            
        swO_B.StartSwap(obj_A, iBackSwap);

        // get free swaped slot and run replacing action with first object
        s_SwapObject swO_A = GetFreeSwapedSlot();
        swO_A.AssignObject(obj_A);
        swO_A.StartSwap(obj_B, swO_B, iBackSwap);

        // disable old objects
        obj_A.gameObject.SetActive(false);
        obj_B.gameObject.SetActive(false);        
    }

    /// <summary>
    /// True only for an in-bounds, available plain rune. ObjectAvaliable runs first, so ring
    /// searches may pass off-board points safely.
    /// </summary>
    private bool checkCoord(int iX, int iY)
    {
        bool res = false;

        if (ObjectAvaliable(iX, iY) && (Level[iX, iY].type == TObjectType.Rune))
        {
            res = true;
        }

        return res;
    }

    /// <summary>
    /// Searches square rings at distance 1 to 9 around iPos and returns a random plain rune from
    /// the first ring that holds any, or (-1,-1). Each j step checks one point on each side: top
    /// row, right column, bottom row, left column. With i = 1 around (3,3) these cover (2..4,2),
    /// (4,2..4), (2..4,4) and (2,2..4). Corners lie on two sides and can be listed twice, which
    /// doubles their chance in the pick.
    /// </summary>
    private TPoint GetNearestSimpleRune(TPoint iPos)
    {
        var res = new TPoint(-1, -1);

        var list = new List<TPoint>();
        for (int i = 1; i < 10; i++)
        {
            var found = false;
            for (int j = -i; j <= i; j++)
            {
                if (checkCoord(iPos.X + j, iPos.Y - i))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y - i));
                }
                if (checkCoord(iPos.X + i, iPos.Y + j))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + i, iPos.Y + j));
                }
                if (checkCoord(iPos.X + j, iPos.Y + i))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y + i));
                }
                if (checkCoord(iPos.X - i, iPos.Y + j))
                {
                    found = true;
                    list.Add(F.Point(iPos.X - i, iPos.Y + j));
                }
            }

            // break if found
            if (found)
            {
                var rndInd = UnityEngine.Random.Range(0, list.Count);
                res = list[rndInd];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Kills every cell listed in the groups, except the player-chosen bonusForMatch cell, which
    /// yields a bonus. If that cell is a plain rune, it is reactivated and re-typed instead of
    /// being killed. If it is not, the nearest plain rune found is re-typed and the matched cell is
    /// killed. bonusForMatch is then cleared, so at most one conversion happens per call.
    /// </summary>
    public void KillObjects(List<TMatchGroup> groups, bool killFromMatch)
    {
        // (-1,-1) matches no board cell, so nothing is skipped until a conversion happens.
        var selectedCoord = new TPoint(-1, -1);

        int groupsCount = groups.Count;
        for (int i = 0; i < groupsCount; i++)
        {
            int goCount = groups[i].coords.Count;
            for (int j = 0; j < goCount; j++)
            {
                int ox = groups[i].coords[j].X, oy = groups[i].coords[j].Y;
                // selectedCoord skips the converted cell (the matched cell or the rune turned in
                // its place) when it shows up later in the groups, so it is not killed.
                if ((ox != selectedCoord.X) || (oy != selectedCoord.Y))
                {
                    if ((ox == bonusForMatch.X) && (oy == bonusForMatch.Y))
                    {
                        // try to turn this:
                        if (Level[ox, oy].type == TObjectType.Rune)
                        {

                            // apply changes
                            Level[ox, oy].gameObject.SetActive(true);
                            Level[ox, oy].RandomizeType(true);

                            selectedCoord = bonusForMatch; // set selected coord
                            bonusForMatch = F.Point(-1, -1); // set to -1 to avoid another selection of this point
                        }
                        else
                        {
                            // ...into this:
                            var nearestSimpleRune = GetNearestSimpleRune(F.Point(ox, oy));
                            if ((nearestSimpleRune.X != -1) && (nearestSimpleRune.Y != -1))
                            {
                                // apply changes
                                Level[nearestSimpleRune.X, nearestSimpleRune.Y].gameObject.SetActive(true);
                                Level[nearestSimpleRune.X, nearestSimpleRune.Y].RandomizeType(true);

                                selectedCoord = nearestSimpleRune; // set selected coord: the converted rune
                                bonusForMatch = F.Point(-1, -1); // set to -1 to avoid another selection of this point

                                // kill...
                                Level[ox, oy].Kill(false, killFromMatch);
                            }
                        }
                    }
                    else
                    {
                        Level[ox, oy].Kill(false, killFromMatch);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only on direction 2. Each column is scanned from the bottom row (height-1) upward,
    /// counting cells ready for a drop, and each visible movable cell drops by the count found
    /// below it. Rooted objects and walls reset the count, so cells above them fall only into gaps
    /// above the obstacle. Example, bottom up: ready, ready, rune, wall, ready, rune gives the
    /// lower rune 2 and the upper rune 1. A hidden cell that is not ready neither adds to nor
    /// resets the count.
    /// </summary>
    public void DropObjects(int iDir)
    {
        if (iDir != 2) return;
        // drop (2 <-> down; other methods are deprecated)
        for (int ix = 0; ix < width; ix++)
        {
            int emptyCells = 0;
            for (int iy = height - 1; iy >= 0; iy--)
            {
                if (Level[ix, iy].ActiveAndVisible())
                {
                    if ((Level[ix, iy].type != TObjectType.RootedObject) && (Level[ix, iy].type != TObjectType.Wall))
                    {
                        Level[ix, iy].Drop(emptyCells, iDir);
                    }
                    else
                    {
                        emptyCells = 0;
                    }
                }
                else
                {
                    if (Level[ix, iy].ReadyForDrop())
                    {
                        emptyCells++;
                    }
                }
            }

            // Refills from the top row down and stops at the first cell not ready, so gaps below
            // that cell get no new object in this pass.
            for (int iy = 0; iy < height; iy++)
            {
                if (Level[ix, iy].ReadyForDrop())
                {
                    Level[ix, iy].DropNew(iDir);
                }
                else
                {
                    break;
                }
            }
        }        
    }

    /// <summary>
    /// Down is the only direction DropObjects acts on.
    /// </summary>
    public void DropObjects()
    {
        // default DropObjects (down)
        DropObjects(2);
    }

    /// <summary>
    /// Calls Move on every available cell, row by row; CheckForDropObjects runs it right after
    /// DropObjects.
    /// </summary>
    public void MoveObjects()
    {        
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                if (Level[ix, iy].Avaliable())
                {
                    Level[ix, iy].Move();
                }
            }
        }
    }
    /// <summary>
    /// Kills every available bonus cell with killFromMatch false, unlike KillObjects, which passes
    /// its caller's flag.
    /// </summary>
    public void KillAllBonuses()
    {
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                var lev = Level[ix, iy];
                if (lev.Avaliable())
                {
                    if (lev.IsBonus())
                    {
                        lev.Kill(false, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive swap object, or null when all 16 are active.
    /// </summary>
    private s_SwapObject GetFreeSwapedSlot()
    {
        s_SwapObject res = null;

        for (int i = 0; i < swapedObjectsSlotSize; i++)
        {
            if (!swapedObjects[i].gameObject.activeSelf)
            {
                res = swapedObjects[i];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Returns the first inactive drop object, or null when all 128 are active.
    /// </summary>
    public s_DropObject GetFreeDropedSlot()
    {
        s_DropObject res = null;

        for (int i = 0; i < dropedObjectsSlotSize; i++)
        {
            if (!dropedObjects[i].gameObject.activeSelf)
            {
                res = dropedObjects[i];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Returns the first inactive kill object, or null when all 128 are active.
    /// </summary>
    public s_KilledObject GetFreeKilledSlot()
    {
        s_KilledObject res = null;

        for (int i = 0; i < killedObjectsSlotSize; i++)
        {
            if (!killedObjects[i].gameObject.activeSelf)
            {
                res = killedObjects[i];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Drops and moves cells only while CanDoSomething reports nothing running, so refilling waits
    /// for kills, drops, swaps and the counted effects to finish.
    /// </summary>
    public void CheckForDropObjects()
    {
        if (CanDoSomething())
        {
            DropObjects();
            MoveObjects();
        }
    }

    /// <summary>
    /// True only when the seven counters it reads are zero or less and no shuffle is running; the
    /// type counts and flyingSpecialRunes do not block it.
    /// </summary>
    public bool CanDoSomething()
    {
        return (((killedObjectsCount <= 0) &&  
                 (dropedObjectsCount <= 0) &&
                 (swapedObjectsCount <= 0) &&
                 (sphereBonusObjectsCount <= 0) &&
                 (explosionsCount <= 0) &&
                 (flyingSegments <= 0) &&
                 (freezeImpulseCount <= 0) &&
                 !s_Common.isShuffleNow));
    }

    /// <summary>
    /// Scans the row s_Frog.row from left to right and hands the first available spider to the
    /// frog, stopping after one pick. When no frog exists, it keeps scanning without picking.
    /// </summary>
    public void CheckBottomSpiders()
    {
        int mx = width;
        int iy = s_Frog.row;

        for (int ix = 0; ix < mx; ix++)
        {
            if (ObjectAvaliable(ix, iy) && (Level[ix, iy].type == TObjectType.SpiderObject))
            {
                var fr = s_Frog.instance;
                if (fr != null)
                {
                    fr.PickSpider(ix);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each shorter overload fills the next parameter with its default and calls the next form,
    /// ending at the six-argument version.
    /// </summary>
    public List<TPoint> GetRandomPoints(int maxCount)
    {
        return GetRandomPoints(maxCount, false);
    }

    public List<TPoint> GetRandomPoints(int maxCount, bool onlySimpleRunes)
    {
        return GetRandomPoints(maxCount, onlySimpleRunes, -1);    // be default is -1 - exclude nothing
    }

    public List<TPoint> GetRandomPoints(int maxCount, bool onlySimpleRunes, int excludeColor)
    {
        return GetRandomPoints(maxCount, onlySimpleRunes, excludeColor, -1);   // defauld is -1 - x has not effect on end result
    }

    public List<TPoint> GetRandomPoints(int maxCount, bool onlySimpleRunes, int excludeColor, int xOnly)
    {
        return GetRandomPoints(maxCount, onlySimpleRunes, excludeColor, xOnly, false, 0);   // metodd is not for shuffling!
    }

    // metodd is for shuffling!
    public List<TPoint> GetRandomPoints(int maxCount, bool onlySimpleRunes, int excludeColor, int xOnly, bool forShuffle, int obstaclesPriority)
    {
        // Collects, row by row, the available cells not of excludeColor that also pass the
        // optional plain-rune, shuffle and column filters. It then shuffles them and returns up to
        // maxCount from the front, fewer or none when candidates run short.
        var res = new List<TPoint>();

        var cp = new List<TPoint>();    // points that can be randomized
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                if (Level[ix, iy].Avaliable() && (Level[ix, iy].kind != excludeColor))
                {
                    if (!onlySimpleRunes || (onlySimpleRunes && Level[ix, iy].type == TObjectType.Rune))
                    {
                        if (!forShuffle || (forShuffle && Level[ix, iy].AvaliableForShuffle()))
                        {
                            if ((xOnly == -1) || (xOnly == ix))
                            {
                                cp.Add(F.Point(ix, iy));
                            }
                        }
                    }
                }
            }
        }
        F.Shuffle(ref cp);

        // check obstacles priority
        int cpCount = cp.Count;
        if (obstaclesPriority > 0)
        {
            // Moves up to obstaclesPriority obstacle or platform points to the front. Insert then
            // RemoveAt(i + 1) removes the original, which the insert pushed one place down, so the
            // next i still sees the next unvisited point. Index 0 is never tested. Example with
            // maxCount 3, priority 2 and order R, L, R, K, R: i=1 gives L, R, R, K, R; i=3 gives
            // K, L, R, R, R and stops; the result is K, L, R.
            for (int i = 1; i < cpCount; i++)
            {
                if ((Level[cp[i].X, cp[i].Y].type == TObjectType.Lava) ||
                    (Level[cp[i].X, cp[i].Y].type == TObjectType.Rock) ||
                    (Level[cp[i].X, cp[i].Y].type == TObjectType.Wall) ||
                    (Level[cp[i].X, cp[i].Y].type == TObjectType.RootedObject) ||
                    (Level[cp[i].X, cp[i].Y].type == TObjectType.FreezedObject) ||
                    s_Platforms.PlatformInThisCoord(cp[i].X, cp[i].Y))
                {
                    cp.Insert(0, cp[i]);
                    cp.RemoveAt(i + 1);

                    obstaclesPriority--;
                    if (obstaclesPriority <= 0)
                    {
                        break;
                    }
                }
            }
        }

        // add points
        int len = maxCount;
        if (cp.Count < len) len = cp.Count;

        for (int i = 0; i < len; i++)
        {
            res.Add(cp[i]);
        }

        return res;
    }

    public TPoint GetRandomPoint()
    {
        return GetRandomPoint(false);
    }

    /// <summary>
    /// The -1 values for excludeColor and xOnly match the defaults of the GetRandomPoints chain.
    /// </summary>
    public TPoint GetRandomPoint(bool onlySimpleRunes)
    {
        return GetRandomPoint(onlySimpleRunes, -1, -1, false, 0);
    }

    /// <summary>
    /// Returns null, not (-1,-1), when no cell passes the filters, so callers must check for null.
    /// </summary>
    public TPoint GetRandomPoint(bool onlySimpleRunes, int excludeColor, int xOnly, bool forShuffle, int obstaclesPriority)
    {
        TPoint res = null;

        var points = GetRandomPoints(1, onlySimpleRunes, excludeColor, xOnly, forShuffle, obstaclesPriority);
        if (points.Count > 0)
        {
            res = points[0];
        }

        return res;
    }

    /// <summary>
    /// Returns a random available special rune, or null when none is on the board; the candidates
    /// go through F.Shuffle and the first one is taken.
    /// </summary>
    public TPoint GetRandomSpecialRune()
    {
        TPoint res = null;

        var cp = new List<TPoint>();    // points that can be randomized
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                if (Level[ix, iy].Avaliable() &&
                   (Level[ix, iy].type == TObjectType.SpecialRune))
                {
                    cp.Add(F.Point(ix, iy));
                }
            }
        }

        F.Shuffle(ref cp);

        if (cp.Count >= 1)
        {
            res = cp[0];
        }

        return res;
    }

    /// <summary>
    /// Out-of-grid coordinates return false without indexing Level, which lets the ring searches
    /// test points past the edges.
    /// </summary>
    public bool ObjectAvaliable(int iX, int iY)
    {
        bool res = false;

        if ((iX >= 0) && (iX < width) && (iY >= 0) && (iY < height))
        {
            res = Level[iX, iY].Avaliable();
        }

        return res;
    }

    /// <summary>
    /// Same bounds check, then requires an available cell that is not lava, rock or wall and whose
    /// kind equals iKind.
    /// </summary>
    public bool ObjectAvaliableAndKind(int iX, int iY, int iKind)
    {
        bool res = false;

        if ((iX >= 0) && (iX < width) && (iY >= 0) && (iY < height))
        {
            res = (Level[iX, iY].Avaliable() &&
                   (Level[iX, iY].type != TObjectType.Lava) &&
                   (Level[iX, iY].type != TObjectType.Rock) &&
                   (Level[iX, iY].type != TObjectType.Wall))
                && (Level[iX, iY].kind == iKind);
        }

        return res;
    }

    /// <summary>
    /// Passes the light position to every cell, including unavailable ones.
    /// </summary>
    public void CalculateShadows(Vector2 iLightPos)
    {        
        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                Level[ix, iy].CalculateShadow(iLightPos);
            }
        }
    }

    /// <summary>
    /// Resets the coordinates in place. TPoint is a reference type here, since GetRandomPoint
    /// returns null for it, so any holder of this same object also sees (-1,-1). The chosen-object
    /// effect is cleared as well.
    /// </summary>
    public void ClearCheckedObject()
    {
        checkedObject.X = -1;
        checkedObject.Y = -1;

        s_LevelEffects.instance.chosenObjFx.AssignObject(null);
    }

    /// <summary>
    /// Counts available cells whose isBounceNow is set; it reads the grid, not the dropedObjects
    /// pool or dropedObjectsCount.
    /// </summary>
    public int GetDropedObjectsCount()
    {
        int res = 0;

        for (int iy = 0; iy < height; iy++)
        {
            for (int ix = 0; ix < width; ix++)
            {
                if (Level[ix, iy].Avaliable() && Level[ix, iy].isBounceNow)
                {
                    res++;
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Same ring search as GetNearestSimpleRune, but only up to distance 8 and for any available
    /// cell; returns (-1,-1) when none is found.
    /// </summary>
    public TPoint GetNearestObject(TPoint iPos)
    {
        var res = new TPoint(-1, -1);

        var list = new List<TPoint>();
        for (int i = 1; i < 9; i++)
        {
            var found = false;
            for (int j = -i; j <= i; j++)
            {
                if (ObjectAvaliable(iPos.X + j, iPos.Y - i))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y - i));
                }
                if (ObjectAvaliable(iPos.X + i, iPos.Y + j))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + i, iPos.Y + j));
                }
                if (ObjectAvaliable(iPos.X + j, iPos.Y + i))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y + i));
                }
                if (ObjectAvaliable(iPos.X - i, iPos.Y + j))
                {
                    found = true;
                    list.Add(F.Point(iPos.X - i, iPos.Y + j));
                }
            }

            // break if found
            if (found)
            {
                var rndInd = UnityEngine.Random.Range(0, list.Count);
                res = list[rndInd];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Ring search up to distance 8 for available special runes. ObjectAvaliable runs first in each
    /// test, so Level is indexed only for in-bounds points.
    /// </summary>
    public TPoint GetNearestSpecialRune(TPoint iPos)
    {
        var res = new TPoint(-1, -1);

        var list = new List<TPoint>();
        for (int i = 1; i < 9; i++)
        {
            var found = false;
            for (int j = -i; j <= i; j++)
            {
                // 1 row
                if (ObjectAvaliable(iPos.X + j, iPos.Y - i) && (Level[iPos.X + j, iPos.Y - i].type == TObjectType.SpecialRune))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y - i));
                }
                // 2 row
                if (ObjectAvaliable(iPos.X + i, iPos.Y + j) && (Level[iPos.X + i, iPos.Y + j].type == TObjectType.SpecialRune))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + i, iPos.Y + j));
                }
                // 3 row
                if (ObjectAvaliable(iPos.X + j, iPos.Y + i) && (Level[iPos.X + j, iPos.Y + i].type == TObjectType.SpecialRune))
                {
                    found = true;
                    list.Add(F.Point(iPos.X + j, iPos.Y + i));
                }
                // 4 row
                if (ObjectAvaliable(iPos.X - i, iPos.Y + j) && (Level[iPos.X - i, iPos.Y + j].type == TObjectType.SpecialRune))
                {
                    found = true;
                    list.Add(F.Point(iPos.X - i, iPos.Y + j));
                }
            }

            // break if found
            if (found)
            {
                var rndInd = UnityEngine.Random.Range(0, list.Count);
                res = list[rndInd];
                break;
            }
        }

        return res;
    }

    /// <summary>
    /// Calls InitialRandomize on every cell that allows shuffling, in one pass with no check for
    /// moves; Start repeats it while s_Algorithms reports no move.
    /// </summary>
    public void ImmidiateShuffle()
    {
        var mx = width;
        int my = height;

        for (int iy = 0; iy < my; iy++)
        {
            for (int ix = 0; ix < mx; ix++)
            {
                if (Level[ix, iy].AvaliableForShuffle())
                {
                    Level[ix, iy].InitialRandomize();
                }
            }
        }
    }

    public void GenerateTestLevel()
    {
    }
}
