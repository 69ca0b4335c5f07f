/*
 * Holds shared constant strings: the game version, store and review links for both mobile
 * platforms, share links, social page links in web and app-scheme forms, and the in-app purchase
 * product ids.
 */
using UnityEngine;

public class RCCommon {
	/// <summary>
	/// Game version. Semantic Versioning
	/// MAJOR.MINOR.PATCH
	/// EX: v1.1.1
	/// </summary>
	public const string game_version = "v1.0.0";
	/// <summary>
	/// The web and market-scheme forms point at the same store listing; the market form opens the
	/// store app on Android.
	/// </summary>
	public const string google_play_link = "https://play.google.com/store/apps/details?id=com.dorvilor.android.ramencelebrity";
	public const string google_play_mobile_link = "market://details?id=com.dorvilor.android.ramencelebrity";
	public const string google_play_link_shorten = "https://play.google.com/store/apps/details?id=com.dorvilor.android.ramencelebrity";
	/// <summary>
	/// Both iOS links carry the same numeric app id, so a listing change means updating both.
	/// </summary>
	public const string itunes_link = "https://itunes.apple.com/us/app/melmenia-ramen-celebrity/id969921397?ls=1&mt=8";
	public const string itunes_link_review = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8&id=969921397";
	
	/// <summary>
	/// In game share screenshot, native share button link
	/// </summary>
	public const string share_link_android = "bit.ly/ramenceleb";
	public const string share_link_ios = "bit.ly/ramencelebios";
	public const string facebook_melmenia_game_link = "https://www.facebook.com/publishergames";
	public const string twitter_melmenia_game_link = "https://twitter.com/publishergames";
	public const string instagram_melmenia_game_link = "http://instagram.com/publishergames/";
	
	public const string facebook_fentaza_game_link = "https://www.facebook.com/studiogames";
	public const string twitter_fentaza_game_link = "https://twitter.com/studiogames";
	public const string instagram_fentaza_game_link = "http://instagram.com/studiogames";
	
	/// <summary>
	/// These app-scheme variants open the pages in the Facebook app; each pairs with the web link
	/// that has the same name part above.
	/// </summary>
	public const string facebook_melmenia_game_link_mobile = "fb://page/1000000000000001";
	public const string facebook_fentaza_game_link_mobile = "fb://page/1000000000000002";

	//bundle identifier price tier

	public const string diamonds1 = "com.dorvilor.android.ramencelebrity.diamonds1";
	/// <summary>
	/// These product ids, like diamonds1 above, all extend the Android package name with a product
	/// suffix, so store entries must use the same strings.
	/// </summary>
	public const string diamonds2 = "com.dorvilor.android.ramencelebrity.diamonds2";
	public const string diamonds3 = "com.dorvilor.android.ramencelebrity.diamonds3";
	public const string coins1 = "com.dorvilor.android.ramencelebrity.coins1";
	public const string coins2 = "com.dorvilor.android.ramencelebrity.coins2";
	public const string coins3 = "com.dorvilor.android.ramencelebrity.coins3";
	public const string pack1 = "com.dorvilor.android.ramencelebrity.pack1";
	public const string pack2 = "com.dorvilor.android.ramencelebrity.pack2";
	public const string newyorkchapter = "com.dorvilor.android.ramencelebrity.newyorkchapter";
}
