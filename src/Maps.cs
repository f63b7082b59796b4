/*
 * Builds a random 5×5 room layout from a four-digit seed and spawns one prefab for each reachable
 * cell. Half a second after Start, Update calls GetMap once. GetMap keeps clearing the grid,
 * picking a seed and running Map. On the first try the seed is the one saved for the current RDnum
 * floor; after that it is random. Map walks the cells with the GetNum digit sequence, picks exit
 * flags that agree with the neighbours, and turns them into prefabs through ToMaps. Once Map
 * accepts a layout and saves its seed, MakeMap instantiates the chosen prefabs at the positions
 * MapPosition computed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MapClass {
public Transform map;

public int aa;

public int bb;

public int cc;

public int dd;

public Vector3 pos;
}

/// <summary>
/// Map hard-codes a 5×5 grid (rows 0 to 4, columns 0–2 and 3–4), so x and y must stay 5. maps needs
/// at least 16 entries, because index 15 is the top-row prefab, and xianshi needs at least 25.
/// </summary>
public class lc : MonoBehaviour {

public int x;

public int y;

/// <summary>
/// Flags and prefab chosen for each cell in the current Map pass, indexed [row, column]. Each pass
/// writes every cell before any later cell reads it.
/// </summary>
public MapClass[,] data;

public MapClass[,] Newdata;

/// <summary>
/// Prefab to spawn for each cell; null leaves the cell empty. Map sets it only for cells that a
/// placed neighbour links into.
/// </summary>
public Transform[,] MapPos;

/// <summary>
/// A 1 marks a cell that got a prefab in this pass. Map checks it on neighbours so that a link
/// counts only when it comes from a placed cell, and the final check counts it in the top row.
/// </summary>
public int[,] numArray;

/// <summary>
/// Prefab table: ToMaps picks entries 0 to 14 by exit pattern, and entry 15 is used for reached
/// top-row cells.
/// </summary>
public MapClass[] maps;

public Transform[] MapPoint;

public Vector3[,] NewMapArray;

public Vector3 NewMapPoint;

public int aa;

public int bb;

public int cc;

public int dd;

/// <summary>
/// Instances created by MakeMap, one for each non-null MapPos cell.
/// </summary>
public Transform[,] RealMap;

/// <summary>
/// Running index of processed cells in Map. Each of the 25 cells raises it once, and xianshi[MP]
/// records that cell.
/// </summary>
public int MP;

/// <summary>
/// Set by Map when a layout is accepted; it ends GetMap's retry loop and lets MakeMap spawn. No
/// method in this class sets it back to false.
/// </summary>
public bool stop;

public bool shanchu;

public MapClass[] xianshi;

/// <summary>
/// Set when the top-row cell of column 0 is reached, which rejects the layout. DestroyMaps clears
/// it before each attempt.
/// </summary>
public bool unbent;

public int randomA;

public int randomB;

public int randomC;

public int randomD;

public int randomNum;

public int yushedian;

public int loadnum;

public string LevelName;

/// <summary>
/// Set by GetNum whenever it substitutes a random value, and a pass with row set is rejected. An
/// accepted pass therefore made no Random calls inside Map, so its saved seed replays to the same
/// layout.
/// </summary>
public bool row;

public bool isMake;

/// <summary>
/// Makes the saved seed apply only to the first attempt in GetMap.
/// </summary>
public bool isDate;

/// <summary>
/// true keeps Update idle. Start's coroutine sets it to false after 0.5 s, and Update sets it back
/// to true before calling GetMap, so GetMap runs only once.
/// </summary>
public bool start;

public bool canGetMap;

public float xx;

public float zz;
    public int numg;
    public int useNum;
    /// <summary>
    /// The arrays are sized from x and y only here, so changing x or y later leaves them at 5×5.
    /// </summary>
    public lc() {
        x = 5;
        y = 5;
        data = new MapClass[x, y];
        Newdata = new MapClass[x, y];
        MapPos = new Transform[x, y];
        numArray = new int[x, y];
            NewMapArray = new Vector3[x, y];
        RealMap = new Transform[x, y];
            start = true;
    }
    
    public IEnumerator Start() {
        yield return new WaitForSeconds(0.5f);
        start = false;
    }
    
    /// <summary>
    /// Calls GetMap on the first frame after Start's delay. Setting start to true first stops later
    /// frames from calling it again.
    /// </summary>
    public void Update() {
        if(!start)
        {
            start = true;
            GetMap();
        }
    }
    
    /// <summary>
    /// Retries whole layouts until Map sets stop, then starts MakeMap. Before each Map pass it
    /// resets the grid marks, the pass state and the prefab flags, because Map reads all of them.
    /// </summary>
    public void GetMap() {
        var a = 0;
        isMake = false;
        MapPosition();
        // The seed is stored per floor: RDnum 3 reads and writes the key RandomMap3. A missing key
        // reads as 0, which means there is no saved seed.
        LevelName = "RandomMap"+PlayerPrefs.GetInt("RDnum") ; 
        var savedSeed = PlayerPrefs.GetInt(LevelName);
        while (true)
        {
            DestroyMaps();
            // Each digit is 1 to 9 because the upper bound is exclusive, so fresh seeds fall in
            // 1111–9999 and contain no zero digit.
            randomA = Random.Range(1, 10);
            randomB = Random.Range(1, 10);
            randomC = Random.Range(1, 10);
            randomD = Random.Range(1, 10);
            // If the saved seed's layout were rejected, later attempts would use random seeds, and
            // the accepted one would overwrite the saved key.
            if(savedSeed != 0 && !isDate)
            {
                randomNum = savedSeed;
                isDate = true;
            }else
            randomNum = randomA * 1000 + randomB * 100 + randomC * 10 + randomD;
            // row and MP must start each pass cleared: GetNum sets row, and Map indexes xianshi
            // from MP.
            row = false;
            shanchu = true;
            MP = 0;
            // back1 must run before Map, because ToMaps copies the flags it restores.
            back1();
            Map(randomNum);
            a++;
            if(stop)
            {
                break;
            }
        }
        StartCoroutine(MakeMap());
    }
    
    /// <summary>
    /// Spawns the accepted layout. Each non-null MapPos prefab is instantiated at its NewMapArray
    /// position with the prefab's own rotation and kept in RealMap. The loop waits one frame per
    /// pass until stop is true. When GetMap starts it, stop is already set, so spawning happens on
    /// the first pass and isMake ends the coroutine.
    /// </summary>
    public IEnumerator MakeMap() {
        while(!isMake)
        {
            var m = 0; 
            if(stop)
            {
                for (var i = 0; i < x;i++ )
                {
                    for (var j = 0; j < y; j++)
                    {
                        if (MapPos[i, j] != null)
                        {
                            RealMap[i, j] = (Transform)Instantiate(MapPos[i, j],
                                NewMapArray[i, j],
                                MapPos[i, j].rotation);
                            m++;
                        }
                    }
                }
                isMake = true;
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Resets the grid state between attempts by clearing MapPos, zeroing numArray and clearing
    /// unbent. MP counts the marked cells here, but GetMap sets MP to 0 again before Map runs.
    /// RealMap instances are not touched.
    /// </summary>
    public void DestroyMaps() {
            MP=0;
            unbent = false;
        for (var i = 0; i < x; i++)
        {
            for (var j = 0; j < y ; j++)
            {
                if (MapPos[i, j] != null)
                    MapPos[i,j]=null;
                if (numArray[i, j] != 0)
                {
                    MP++;
                    numArray[i, j] = 0;
                }
            }
        }
    }
    
    /// <summary>
    /// Computes each cell's world position from this object's position. Rows step 50 along z.
    /// Columns 0, 1 and 2 sit at x offsets 0, 50 and 100; columns 3 and 4 sit at −50 and −100.
    /// </summary>
    public void MapPosition() {
        for (var i = 0; i < x; i++)
        {
            for (var j = 0; j < y; j++)
            {
                // Example: j = 3 gives (3−2)·−50 = −50 and j = 4 gives −100. Column 3 therefore
                // lies between column 4 and column 0, which is why Map builds columns 3–4 as a
                // separate strip growing left from column 0.
                if (j < 3)
                    xx = j*50;
                else
                    xx = (j-2)*-50;
                zz = i*50;
                NewMapPoint = new Vector3(transform.position.x + xx,
                    transform.position.y,
                    transform.position.z + zz);
                NewMapArray[i, j] = GetPos(NewMapPoint);
            }
        }
    }
    
    public Vector3 GetPos(Vector3 pos) {
        return pos;
    }
    
    /// <summary>
    /// Fills the grid row by row from row 0 upward: columns 0–2 left to right, then columns 3 and 4
    /// going left from column 0. For each cell it draws four flags from the next GetNum value,
    /// forces the flags that must match a built neighbour or a grid edge, and redraws while all
    /// four are 0. It places a prefab only when a placed neighbour links into the cell. The layout
    /// is accepted when exactly one top-row cell outside column 0 is reached and GetNum made no
    /// substitution.
    /// </summary>
    public void Map(int rnum) {
        var i = 0;
        while(i<x)
        {
            var z = 0;
            while(z<3)
            {
                Newdata[i,z] = data[i,z];
                rnum = GetNum(rnum);
                // Each flag is the parity of a digit. Example: rnum = 2429 gives 2%2, 24%2, 242%2,
                // 2429%2 = 0, 0, 0, 1, so only dd is set.
                aa= rnum/1000%2;
                bb= rnum/100%2;
                cc= rnum/10%2;
                dd= rnum%2;
                // In row 0, bb faces the lower edge and is forced to 0, except at the origin cell,
                // which gets all four exits.
                if(i==0)
                {
                    if(z==0)
                    {
                        aa=1;bb=1;cc=1;dd=1;
                    }
                    if(z==1)
                    {
                        // cc must equal the left neighbour's dd so that both sides of a shared
                        // edge agree.
                        bb=0;
                        cc=data[i,z-1].dd;
                    }
                    // Column 2 is the right edge, so dd is forced to 0 as well.
                    if(z==2)
                    {
                        bb=0;
                        cc=data[i,z-1].dd;
                        dd=0;
                    }
                    // Redraws until the cell has at least one exit, reapplying the forced flags
                    // after every draw.
                    if(aa==0&&bb==0&&cc==0&&dd==0)
                    while(true)
                    {
                        rnum = GetNum(rnum);
                        aa= rnum/1000%2;
                        bb= rnum/100%2;
                        cc= rnum/10%2;
                        dd= rnum%2;
                        if(z==0)
                        {
                            aa=1;bb=1;cc=1;dd=1;
                        }
                        if(z==1)
                        {
                            bb=0;
                            cc=data[i,z-1].dd;
                        }
                        if(z==2)
                        {
                            bb=0;
                            cc=data[i,z-1].dd;
                            dd=0;
                        }
                        if(aa!=0||bb!=0||cc!=0||dd!=0)
                        {
                            break;
                        }
                    }
                    if(aa!=0||bb!=0||cc!=0||dd!=0)
                    {
                        data[i,z] = new MapClass();
                        data[i,z] = ToMaps(data[i,z],aa,bb,cc,dd);
                        if(z==0&&i==0)
                            MapPos[i,z] = data[i,z].map;
                        if(z>0)
                        {
                            // A row-0 cell is placed only when its left neighbour links right.
                            // Because the origin's dd is always 1, column 1 of row 0 is always
                            // placed. An unplaced cell has its flags zeroed below, so it never
                            // passes a link on to the next cell.
                            if(data[i,z-1].dd!=0)
                            {
                                MapPos[i,z] = data[i,z].map;
                                numArray[i,z] = 1;
                            }else
                            {
                                data[i,z].aa=0;
                                data[i,z].bb=0;
                                data[i,z].cc=0;
                                data[i,z].dd=0;
                            }
                            // xianshi records every processed cell in visiting order, whether
                            // placed or not.
                            xianshi[MP] = data[i,z]; 
                        }
                        // The origin cell [0,0] is always placed.
                        if(z==0)
                        {
                            MapPos[i,z] = data[i,z].map;
                            numArray[i,z] = 1;
                            xianshi[MP] = data[i,z];
                        }
                        MP++;
                    }
                }
                
                if(i>0 && i<4)
                {
                    if(z==0)
                    {
                        // Column 0: bb copies aa of the cell below, and dd and cc copy aa of the
                        // cells below in columns 1 and 3.
                        bb=data[i-1,z].aa;
                        dd=data[i-1,z+1].aa;
                        cc=data[i-1,z+3].aa;
                    }
                    if(z==1)
                    {
                        // Columns 1 and 2 match the cell below through bb and the left neighbour
                        // through cc.
                        bb=data[i-1,z].aa;
                        cc=data[i,z-1].dd;
                    }
                    if(z==2)
                    {
                        bb=data[i-1,z].aa;
                        cc=data[i,z-1].dd;
                        dd=0;
                    }
                    if(aa==0&&bb==0&&cc==0&&dd==0)
                    while(true)
                    {
                        rnum = GetNum(rnum);
                        aa= rnum/1000%2;
                        bb= rnum/100%2;
                        cc= rnum/10%2;
                        dd= rnum%2;
                        if(z==0)
                        {
                            bb=data[i-1,z].aa;
                            dd=data[i-1,z+1].aa;
                            cc=data[i-1,z+3].aa;
                        }
                        if(z==1)
                        {
                            bb=data[i-1,z].aa;
                            cc=data[i,z-1].dd;
                        }
                        if(z==2)
                        {
                            bb=data[i-1,z].aa;
                            cc=data[i,z-1].dd;
                            dd=0;
                        }
                        if(aa!=0||bb!=0||cc!=0||dd!=0)
                        {
                            break;
                        }
                    }
                    if(aa!=0||bb!=0||cc!=0||dd!=0)
                    {
                        data[i,z] = new MapClass();
                        data[i,z] = ToMaps(data[i,z],aa,bb,cc,dd);
                        if(z>0)
                        {
                            // Placed when the left neighbour or the cell below is placed and links
                            // into this cell.
                            if((data[i,z-1].dd!=0&& numArray[i,z-1]!=0)||(data[i-1,z].aa!=0 && numArray[i-1,z]!=0 ))
                            {
                            MapPos[i,z] = data[i,z].map;
                            numArray[i,z] = 1;
                            }else
                            {
                                data[i,z].aa=0;
                                data[i,z].bb=0;
                                data[i,z].cc=0;
                                data[i,z].dd=0;
                            }
                            xianshi[MP] = data[i,z];
                        }
                        if(z==0)
                        {
                            // Column 0 in rows 1–3 can only be reached from below, because columns
                            // 1 and 3 of the same row are built after it.
                            if((data[i-1,z].aa!=0 && numArray[i-1,z]!=0 ))
                                {
                            MapPos[i,z] = data[i,z].map;
                            numArray[i,z] = 1;
                                }else
                            {
                                data[i,z].aa=0;
                                data[i,z].bb=0;
                                data[i,z].cc=0;
                                data[i,z].dd=0;
                            }
                            xianshi[MP] = data[i,z];
                        }
                        MP++;
                    }
                }
                
                // Every top-row cell has one fixed shape with only a downward exit. When the cell
                // below links up to it, MapPos uses maps[15] instead of the pattern prefab.
                if(i==4)
                {
                    aa=0;
                    bb=1;
                    cc=0;
                    dd=0;
                    data[i,z] = new MapClass();
                    data[i,z] = ToMaps(data[i,z],aa,bb,cc,dd);
                    if(data[i-1,z].aa!=0 && numArray[i-1,z]!=0 )
                    {
                    MapPos[i,z] = maps[15].map;
                    numArray[i,z] = 1;
                    }
                    // Reaching column 0 in the top row marks the layout for rejection.
                    if(numArray[i,z]!=0&&z==0)
                        unbent = true;
                    xianshi[MP] = data[i,z];
                    MP++;
                }
                z++;
            }
            // dd is the link toward larger x, so column 3's dd matches column 0's cc, and column
            // 4's dd matches column 3's cc.
            for(var k = 3;k<5;k++)
            {
                rnum = GetNum(rnum);
                aa= rnum/1000%2;
                bb= rnum/100%2;
                cc= rnum/10%2;
                dd= rnum%2;
                if(i==0)
                {
                    if(k==3)
                    {
                        bb=0;
                        dd=data[i,k-3].cc;
                    }
                    if(k==4)
                    {
                        // Column 4 is the left edge, so cc is forced to 0.
                        bb=0;
                        cc=0;
                        dd=data[i,k-1].cc;
                    }
                    if(aa==0&&bb==0&&cc==0&&dd==0)
                    while(true)
                    {
                        rnum = GetNum(rnum);
                        aa= rnum/1000%2;
                        bb= rnum/100%2;
                        cc= rnum/10%2;
                        dd= rnum%2;
                        if(k==3)
                        {
                            bb=0;
                            dd=data[i,k-3].cc;
                        }
                        if(k==4)
                        {
                            bb=0;
                            cc=0;
                            dd=data[i,k-1].cc;
                        }
                        if(aa!=0||bb!=0||cc!=0||dd!=0)
                        {
                            break;
                        }
                    }
                    if(aa!=0||bb!=0||cc!=0||dd!=0)
                    {
                        data[i,k] = new MapClass();
                        data[i,k] = ToMaps(data[i,k],aa,bb,cc,dd);
                        if(k==3)
                        {
                            // This is the mirrored form of the column 1–2 rule. Because the
                            // origin's cc is always 1, column 3 of row 0 is always placed.
                            if(data[i,k-3].cc!=0&& numArray[i,k-3]!=0)
                            {
                                MapPos[i,k] = data[i,k].map;
                                numArray[i,k] = 1;
                            }else
                            {
                                data[i,k].aa=0;
                                data[i,k].bb=0;
                                data[i,k].cc=0;
                                data[i,k].dd=0;
                            }
                            xianshi[MP] = data[i,k];
                        }
                        if(k==4)
                        {
                            if(data[i,k-1].cc!=0&& numArray[i,k-1]!=0 )
                            {
                                MapPos[i,k] = data[i,k].map;
                                numArray[i,k] = 1;
                            }else
                            {
                                data[i,k].aa=0;
                                data[i,k].bb=0;
                                data[i,k].cc=0;
                                data[i,k].dd=0;
                            }
                            xianshi[MP] = data[i,k];
                        }
                        MP++;
                    }
                }
                
                if(i>0 && i<4)
                {
                    if(k==3)
                    {
                        bb=data[i-1,k].aa;
                        dd=data[i,k-3].cc;
                    }
                    if(k==4)
                    {
                        bb=data[i-1,k].aa;
                        cc= 0;
                        dd=data[i,k-1].cc;
                    }
                    if(aa==0&&bb==0&&cc==0&&dd==0)
                    while(true)
                    {
                        rnum = GetNum(rnum);
                        aa= rnum/1000%2;
                        bb= rnum/100%2;
                        cc= rnum/10%2;
                        dd= rnum%2;
                        if(k==3)
                        {
                            bb=data[i-1,k].aa;
                            dd=data[i,k-3].cc;
                        }
                        if(k==4)
                        {
                            bb=data[i-1,k].aa;
                            cc=0;
                            dd=data[i,k-1].cc;
                        }
                        if(aa!=0||bb!=0||cc!=0||dd!=0)
                        {
                            break;
                        }
                    }
                    if(aa!=0||bb!=0||cc!=0||dd!=0)
                    {
                        data[i,k] = new MapClass();
                        data[i,k] = ToMaps(data[i,k],aa,bb,cc,dd);
                        if(k==3)
                        {
                            // Reached from the neighbour at larger x through its cc, or from the
                            // cell below through its aa.
                            if((data[i,k-3].cc!=0 && numArray[i,k-3]!=0 )||(data[i-1,k].aa!=0 && numArray[i-1,k]!=0 ))
                            {
                            MapPos[i,k] = data[i,k].map;
                            numArray[i,k] = 1;
                            }else
                            {
                                data[i,k].aa=0;
                                data[i,k].bb=0;
                                data[i,k].cc=0;
                                data[i,k].dd=0;
                            }
                            xianshi[MP] = data[i,k];
                        }
                        if(k==4)
                        {
                            if((data[i,k-1].cc!=0 && numArray[i,k-1]!=0 )||(data[i-1,k].aa!=0 && numArray[i-1,k]!=0 ))
                            {
                            MapPos[i,k] = data[i,k].map;
                            numArray[i,k] = 1;
                            }else
                            {
                                data[i,k].aa=0;
                                data[i,k].bb=0;
                                data[i,k].cc=0;
                                data[i,k].dd=0;
                            }
                            xianshi[MP] = data[i,k];
                        }
                        MP++;
                    }
                }
                
                // The same fixed top-row cell as in columns 0–2, but these columns never set
                // unbent.
                if(i==4)
                {
                    aa=0;
                    bb=1;
                    cc=0;
                    dd=0;
                    data[i,k] = new MapClass();
                    data[i,k] = ToMaps(data[i,k],aa,bb,cc,dd);
                    
                    if(data[i-1,k].aa!=0 && numArray[i-1,k]!=0 )
                    {
                    MapPos[i,k] = maps[15].map;
                    numArray[i,k] = 1;
                    }
                    xianshi[MP] = data[i,k];
                    MP++;
                }
            }
            i++;
        }
        // Counts reached top-row cells in columns 1 to 4. Example: if only [4,3] is reached and
        // row is false, stop is set and the seed is saved. If two cells are reached, or one with a
        // GetNum substitution, the layout is rejected and GetMap retries.
        var topExits = 0;
        if(!unbent)
        {
            for(var h = 1;h<5;h++)
                if(numArray[4,h]!=0)
                    topExits++;
            if (topExits == 1 && !row)
            {
                stop = true;
            PlayerPrefs.SetInt(LevelName,randomNum);
            }
        }
    }
    
    /// <summary>
    /// Middle-square step: squares the value and takes four middle digits. Example: 4736² =
    /// 22429696, which is 8 digits, so the else branch takes 2429. Outputs under 1000, 6000, or a
    /// value equal to the input are replaced by a random seed. Any such replacement sets row, and
    /// that rejects the layout.
    /// </summary>
    public int GetNum(int num) {
    numg=0;
        useNum=num;
        int square;
        while(true)
        {
            // Inputs stay within 0–9999, so the square is at most 99980001 and fits in an int.
            square = num*num;
            // A 7-digit square gives its second to fifth digits. Example: 1234² = 1522756 gives 5,
            // 2, 2, 7, so the result is 5227.
            if(square<9999999)
            num = square%1000000/100000*1000+square%1000000%100000/10000*100+square%1000000%100000%10000/1000*10+square%1000000%100000%10000%1000/100;
            else
            num = square%10000000/1000000*1000+square%10000000%1000000/100000*100+square%10000000%1000000%100000/10000*10+square%10000000%1000000%100000%10000/1000;
            // Example chain: 2429² = 5900041 gives 9000, 9000² = 81000000 gives 1000, and 1000² =
            // 1000000 gives 0, which is replaced here.
            if(num <1000)
            {
                randomA = Random.Range(1, 10);
                randomB = Random.Range(1, 10);
                randomC = Random.Range(1, 10);
                randomD = Random.Range(1, 10);
                num = randomA * 1000 + randomB * 100 + randomC * 10 + randomD;
                row = true;
            }
            // 6000² = 36000000, whose middle digits are 6000 again, so the sequence would
            // otherwise stay there.
            if(num == 6000)
            {
                randomA = Random.Range(1, 10);
                randomB = Random.Range(1, 10);
                randomC = Random.Range(1, 10);
                randomD = Random.Range(1, 10);
                num = randomA * 1000 + randomB * 100 + randomC * 10 + randomD;
                row = true;
            }
            // Every path leaves num at 1000 or more at this point, so the loop ends on its first
            // pass.
            if(num >= 1000 )
            {
            break;
            }
        }
        if(num == useNum)
        {
                randomA = Random.Range(1, 10);
                randomB = Random.Range(1, 10);
                randomC = Random.Range(1, 10);
                randomD = Random.Range(1, 10);
                num = randomA * 1000 + randomB * 100 + randomC * 10 + randomD;
                row = true;
        }
        return num;
    }
    
    /// <summary>
    /// Maps square flag pattern to its prefab index (0 to 14). An all-zero pattern matches nothing and
    /// leaves map.map null.
    /// </summary>
    public MapClass ToMaps(MapClass map , int aa, int bb, int cc, int dd) {
        // The flags are joined as text, so 1, 0, 1, 0 gives "1010" and selects maps[6]. Only the
        // flags that are 1 in the pattern are copied from the entry; the rest stay 0 on the fresh
        // MapClass.
        var pattern = aa+""+bb+""+cc+""+dd+"";
        if(pattern == "1000")
        {
            map.map = maps[0].map;
            map.aa = maps[0].aa;
        }
        if(pattern == "0100")
        {
            map.map = maps[1].map;
            map.bb = maps[1].bb;
        }
        if(pattern == "0010")
        {
            map.map = maps[2].map;
            map.cc = maps[2].cc;
        }
        if(pattern == "0001")
        {
            map.map = maps[3].map;
            map.dd = maps[3].dd;
        }
        if(pattern == "1100")
        {
            map.map = maps[4].map;
            map.aa = maps[4].aa;
            map.bb = maps[4].bb;
        }
        if(pattern == "0011")
        {
            map.map = maps[5].map;
            map.cc = maps[5].cc;
            map.dd = maps[5].dd;
        }
        if(pattern == "1010")
        {
            map.map = maps[6].map;
            map.aa = maps[6].aa;
            map.cc = maps[6].cc;
        }
        if(pattern == "1001")
        {
            map.map = maps[7].map;
            map.aa = maps[7].aa;
            map.dd = maps[7].dd;
        }
        if(pattern == "0110")
        {
            map.map = maps[8].map;
            map.bb = maps[8].bb;
            map.cc = maps[8].cc;
        }
        if(pattern == "0101")
        {
            map.map = maps[9].map;
            map.bb = maps[9].bb;
            map.dd = maps[9].dd;
        }
        if(pattern == "0111")
        {
            map.map = maps[10].map;
            map.bb = maps[10].bb;
            map.cc = maps[10].cc;
            map.dd = maps[10].dd;
        }
        if(pattern == "1011")
        {
            map.map = maps[11].map;
            map.aa = maps[11].aa;
            map.cc = maps[11].cc;
            map.dd = maps[11].dd;
        }
        if(pattern == "1101")
        {
            map.map = maps[12].map;
            map.aa = maps[12].aa;
            map.bb = maps[12].bb;
            map.dd = maps[12].dd;
        }
        if(pattern == "1110")
        {
            map.map = maps[13].map;
            map.aa = maps[13].aa;
            map.bb = maps[13].bb;
            map.cc = maps[13].cc;
        }
        if(pattern == "1111")
        {
            map.map = maps[14].map;
            map.aa = maps[14].aa;
            map.bb = maps[14].bb;
            map.cc = maps[14].cc;
            map.dd = maps[14].dd;
        }
        return map;
    }
    
    /// <summary>
    /// Sets to 1 the flags of maps[0..14] that ToMaps copies for each pattern, so every copied flag
    /// equals its pattern bit. GetMap calls it before every Map pass.
    /// </summary>
    public void back1() {
            maps[0].aa = 1;

            maps[1].bb = 1;

            maps[2].cc = 1;

            maps[3].dd = 1;

            maps[4].aa =1;
            maps[4].bb = 1;

            maps[5].cc = 1;
            maps[5].dd = 1;

            maps[6].aa = 1;
            maps[6].cc = 1;

            maps[7].aa = 1;
            maps[7].dd = 1;

            maps[8].bb = 1;
            maps[8].cc = 1;

            maps[9].bb = 1;
            maps[9].dd = 1;

            maps[10].bb = 1;
            maps[10].cc = 1;
            maps[10].dd = 1;

            maps[11].aa = 1;
            maps[11].cc = 1;
            maps[11].dd = 1;

            maps[12].aa = 1;
            maps[12].bb = 1;
            maps[12].dd = 1;

            maps[13].aa = 1;
            maps[13].bb = 1;
            maps[13].cc = 1;

            maps[14].aa = 1;
            maps[14].bb = 1;
            maps[14].cc = 1;
            maps[14].dd = 1;
    }
}
