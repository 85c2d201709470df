/// <summary>
/// One adset entry of the ad config, every field kept as the text that RXMoreJson reads.
/// </summary>
public class Adset
{
	public string t_id;
	public string screen_show_admob;
	public string banner_show_admob;
	public string screen_admob_ad;
	public string banner_admob_ad;
	public string banner_show_top;
	public string screen_ad_inter;
	public string game_ad_duration;
	public string itunes_id;
	public string app_name;
	public string recommand_app_version;
	public string more_ui_type;
	public string locklevels;
	public string totalLevel;
	public string share_can_unlock_level;
	public string is_landscape;
	public string data_version;
	public string self_ad_inter;
}
