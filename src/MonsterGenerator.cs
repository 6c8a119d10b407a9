/*
 * Chooses the spawn table for GameMap.World on Awake, initialises it, and each unpaused frame
 * passes the current wave to its GenUpdate.
 */
using UnityEngine;
public class MonsterGenerator : MonoBehaviour{
    private IMonsterGenInfo monsterGenInfo;
    public MonsterGenerator ()
    {
    }
    private void Awake(){
        // Only worlds 0 to 6 have a table here.
        switch( GameMap.World ){
        case 0 : monsterGenInfo = new MonsterGenInfo_0 (); break;
        case 1 : monsterGenInfo = new MonsterGenInfo_1 (); break;
        case 2 : monsterGenInfo = new MonsterGenInfo_2 (); break;
        case 3 : monsterGenInfo = new MonsterGenInfo_3 (); break;
        case 4 : monsterGenInfo = new MonsterGenInfo_4 (); break;
        case 5 : monsterGenInfo = new MonsterGenInfo_5(); break;
        case 6 : monsterGenInfo = new MonsterGenInfo_6(); break;
        }
        monsterGenInfo.init();
   }
    private void Update () {
        if(GameMap.IsPause){
            return;
        }
        monsterGenInfo.GenUpdate(GameMap.Wave);
    }
    public void clear(){
        if (monsterGenInfo != null) {
            monsterGenInfo.clear ();
        }
    }
    public  IMonsterGenInfo Info {
         get {
             return monsterGenInfo;
         }
     }
    /// <summary>
    /// Wave 5 gives 1 × 10 + 5 = 15, wave 6 gives 1 × 15 + 6 = 21 and wave 20 gives 2 × 15 + 20 =
    /// 50.
    /// </summary>
    public static int waveToMonsterPoint( int wave ){
        int point = 0;
        int multiply = wave <= 5 ? 10 : 15;
        point = (((wave/20)+1) * multiply) + wave;
        return point;
    }
}
