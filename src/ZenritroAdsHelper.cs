/*
 * Enum sets for this game's ad page types, kinds of rewarded-video payouts, and targets for
 * sharing.
 */
using UnityEngine;

public enum AdsPageType{
	none,
	menu,//not used
	upgradeOrLevelSelection,
	ingame,
	lc,
	lf,
	prelf,
	BlankPage
}

public enum GTARewardType{
	NoVideo,
	videoRewardCoins,
	videoRewardCoinsDouble,
	unlockWeapon,
	unlockmissions,
	fullhealthresume,
	videorewarddiamonds,
	videorewardlives
}

public enum ShareType{
	FB,
	Twitter,
	whatsapp,
	fbmessenger
}
