// Stand-in for the 2D Toolkit (tk2d) and iTween plug-ins: only the members the scripts call.
// Tiles are 0.4 units on a 30 by 17 map.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance;
	public float ZoomFactor = 1;
	void Awake() { Instance = this; }
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public void SetSprite(tk2dSpriteCollectionData collection, int id) { Collection = collection; spriteId = id; }

	public int SortingOrder
	{
		get { return GetComponent<Renderer>().sortingOrder; }
		set { GetComponent<Renderer>().sortingOrder = value; }
	}
}

/// <summary>A tap on its collider sends messageName to targetObject while enabled.</summary>
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void OnMouseUp()
	{
		if (enabled && targetObject != null) targetObject.SendMessage(messageName);
	}
}

public class tk2dTileMap : MonoBehaviour
{
	const float tile = 0.4f;

	public Vector3 GetTilePosition(int x, int y) { return transform.position + new Vector3(x * tile, y * tile, 0); }

	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 d = position - transform.position;
		x = (int)Math.Floor(d.x / tile);
		y = (int)Math.Floor(d.y / tile);
		return x >= 0 && x < 30 && y >= 0 && y < 17;
	}
}

/// <summary>MoveTo moves the target to a position over time seconds of game time.</summary>
public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
		tween.elapsed = 0;
		tween.enabled = true;
		if (time <= 0) tween.Update();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = duration <= 0 || elapsed >= duration ? 1 : elapsed / duration;
		transform.position = from + (to - from) * k;
		if (k >= 1) enabled = false;
	}
}
