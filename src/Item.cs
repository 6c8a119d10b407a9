using UnityEngine;

public class Item {
	/* 
	 * @desc
	 * weapon
	 * - use bullet and ... 
	 * 
	 * bow
	 * - use arrow and ...
	 */
	public enum Weapon {
		/// <summary>
		/// Members without an explicit value count up from the one before, so a member inserted
		/// inside a group shifts every later value in that group and leaves the number comments
		/// wrong.
		/// </summary>
		WEAPON = 0

		//권총, 기관단총
		, W_USP = 1 // 1
		, W_UZI // 2
		
		//권총
		, W_DESERTEAGLE // 3
		
		//기관단총
		, W_MP5 // 4
		
		//산탄총
		, W_M3 // 5
		, W_XM1014 // 6
		
		//소총
		, W_UMP45 // 7
		, W_FAMAS // 8
		, W_P90 // 9
		, W_AK47 // 10
		, W_M4A1 // 11
		, W_AWP // 12

		//중화기
		,	W_MINIGUN // 13
		,	W_BAZOOKA // 14
		,	W_LASER // 15
		,	W_DP24 // 16

		//개발
		,	W_FLAMESHOT // 17
		//end

		//단궁
		,	W_BOW = 100
		//장궁
		,	W_WOODENBOW// 101
		,	W_LONGBOW// 102

		//개발
		,	W_ZOMBIEBONE// 103
		
		//레어
		,	W_WIGGLE// 104
		,	W_VIPER// 105
		,	W_SLENDER// 106

		//에픽
		,	W_DOUBLEB// 107

		//전설
		,	W_DRAGONTOOTH// 108
		,	W_FROZENBOW// 109
		//end

		//지팡이
		,	W_STAFF = 200
		//막대기
		,	W_WOODENSTAFF// 201
		//end
	}; //Weapon
	
	/* 
	 * @desc
	 * common skill
	 * - hp increase
	 * - power increase
	 * - def increase
	 * - movement speed
	 * ...
	 */
	public enum Skill {
		/// <summary>
		/// Each group restarts at an explicit value (2001, 3001, 10001), so a group can grow only
		/// until it meets the next group's start.
		/// </summary>
		SKILL = 1000
			
			//1000
		,		S_HP // 1001
		,		S_AIM // 1002
		,		S_DEF // 1003
		,		S_SPD // 1004
		,		S_RELOAD_SPEED // 1005
		, 		S_BONUS_GOLD // 1006
		, 		S_BONUS_EXP // 1007
		, 		S_RECOVERY // 1008
		, 		S_POWER // 1009
		, 		S_DODGE // 1010
	,			S_HEAD_POWER	// 1011
	,			S_HEAD_BONUS_GOLD	// 1012
	,			S_HEAD_BONUS_EXP	// 1013
			
			//2000 for archer
			,		S_DOUBLE_SHOT = 2001	// 2001	
			,		S_CRITICAL		// 2002		
			,		S_QUIVER		// 2003
			,		S_ARROW_MAKE_SPD	// 2004
			,		S_NOCKBACK		// 2005
			,		S_ARROW_SPD		// 2006
			,		S_STRAIGHT_ARROW// 2007
			
			//3000 for magician
			,		S_MAXMP = 3001			// 3001
			
			//10000 for
			,		S_A_STRAFE = 10001		// 10001
			,		S_A_GRENADE		// 10002
			,		S_A_MINE		// 10003
	};
	
	/*
	 * @desc
	 * magic for magician
	 * - spell
	 * 
	 */	
	public enum Magic {
		/// <summary>
		/// Spells reuse 1001 onward, the same numbers Skill uses, so a raw int alone does not tell
		/// which enum it came from.
		/// </summary>
		NONE = 0

		, MAGICIAN = 1000
		, M_FIREBALL // 1001
		, M_ICEBALL // 1002
		, M_LIGHTNINGWALL // 1003
		, M_LIGHTNINGARROW // 1004
	};  // Magic
}
