/*
 * Holds one share configuration entry entirely as strings. Each property passes its value through
 * unchecked, so flags documented as 1 or 0 arrive as text and callers must compare them with
 * "1"/"0" or parse them.
 */
using UnityEngine;
using LitJson;

public class Shares
{
	#region Field
	///分享的唯一ID
	private	string	b_id;
	///分享的标题
	private	string	title;
	///分享描述
	private	string	des;
	///分享出来的内容
	private	string	content;
	///分享图片的链接位置
	private	string	addree;
	///分享按钮在游戏显示的图标位置
	private	string	show_icon;
	///是否是中国地区 1为中国地区 0为其他地区
	private	string	is_china;
	///是否分享关卡  1为是  0 为否
	private	string	is_level;
	///关卡数
	private	string	share_chapter;
	///解锁关
	private	string	share_level;
	/// <summary>
	/// Like the other fields, it defaults to null until a value is set.
	/// </summary>
	private string  itunes_id;
	#endregion

	#region Getter/Setter

	public string B_id {
		get
		{
			return b_id;
		}
		set
		{
			b_id = value;
		}
	}
	public string Title {
		get
		{
			return title;
		}
		set
		{
			title = value;
		}
	}
	public string Des {
		get
		{
			return des;
		}
		set
		{
			des = value;
		}
	}
	public string Content {
		get
		{
			return content;
		}
		set
		{
			content = value;
		}
	}
	public string Addree {
		get
		{
			return addree;
		}
		set
		{
			addree = value;
		}
	}
	public string Show_icon {
		get
		{
			return show_icon;
		}
		set
		{
			show_icon = value;
		}
	}
	/// <summary>
	/// An unset value returns null rather than "0", so callers should handle null before comparing.
	/// </summary>
	public string Is_china {
		get
		{
			return is_china;
		}
		set
		{
			is_china = value;
		}
	}
	public string Is_level {
		get
		{
			return is_level;
		}
		set
		{
			is_level = value;
		}
	}
	public string Share_chapter {
		get
		{
			return share_chapter;
		}
		set
		{
			share_chapter = value;
		}
	}
	public string Share_level {
		get
		{
			return share_level;
		}
		set
		{
			share_level = value;
		}
	}
	public string Itunes_id {
		get
		{
			return itunes_id;
		}
		set
		{
			itunes_id = value;
		}
	}

	#endregion
}
