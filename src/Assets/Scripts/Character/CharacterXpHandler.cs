/*
 * Maps a target level to the total XP needed to reach it. Levels up to 5 come from a fixed table.
 * Higher levels use quadratic formulas rounded to a multiple of 5, and past level 59 a linear term
 * plus a steeper term after level 70.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterXpHandler : MonoBehaviour {

    public static int GetXpRequiredToReachLevel(int levelToReach){
        switch (levelToReach){
		case 0:
			return 0;
		case 1:
			return 0;
		case 2:
			return 10;
		case 3 :
			return 50;
		case 4:
			return 110;
		case 5:
			return 210;
		default:
			// Example: level 6 gives n=4 and 20*16+5*4=340. Level 18 gives n=16 and
			// 5120+1*16*50+80=6000.
			int n = levelToReach - 2;
			if(levelToReach < 18)
				return Round (20 * (n * n) + 5 * n , 5);
			else if(levelToReach < 60)
				return Round (20 * (n * n) + (levelToReach - 17) * n * 50 + 5 * n , 5);
			else {
				// Example: level 60 gives delta=1 and 198000. Level 71 gives 2376000, then delta 1
				// adds 32000, for 2408000.
				int delta = levelToReach - 59;
				int xp = Mathf.RoundToInt (990000*delta*0.2f);
				if(levelToReach > 70){
					delta = delta - 11;
					xp = xp + Round (delta * (32000*delta), 5);
				}
				return xp;
			}
        }
    }

	/// <summary>
	/// The int arguments convert to decimal. The quotient is rounded with Math.Round's default
	/// midpoint rule, then scaled back by modulus.
	/// </summary>
	public static int Round(decimal source, decimal modulus){ // Math.Round does not allow modules as doubles
		return (int)(System.Math.Round(source / modulus) * modulus);
	}
}
