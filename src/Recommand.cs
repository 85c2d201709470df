/*
 * Plain record for one recommended app; every property reads or writes its private field without
 * checks, so unset values stay 0 or null.
 */
using UnityEngine;
///应用推荐的实体类
public class Recommand
{
	private int t_id;
	private string download_url;
	private string image_url;
	private string app_name;
	private int app_type;
	private int app_order;
	/// <summary>
	/// Kept as a string, unlike the integer id and order fields.
	/// </summary>
	private string itunes_id;

	public int T_id
	{
		get
		{
			return t_id;
		}
		set
		{
			t_id = value;
		}
	}

	public int App_order
	{
		get
		{
			return app_order;
		}
		set
		{
			app_order = value;
		}
	}

	public string Itunes_id
	{
		get
		{
			return itunes_id;
		}
		set
		{
			itunes_id = value;
		}
	}

	public string Download_url
	{
		get
		{
			return download_url;
		}
		set
		{
			download_url = value;
		}
	}

	public string Image_url
	{
		get
		{
			return image_url;
		}
		set
		{
			image_url = value;
		}
	}

	public string App_name
	{
		get
		{
			return app_name;
		}
		set
		{
			app_name = value;
		}
	}

	public int App_type
	{
		get
		{
			return app_type;
		}
		set
		{
			app_type = value;
		}
	}
}
