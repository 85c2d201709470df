/*
 * Holds static share state and the ShareSDK reference used by the share buttons. CreateShareSDK
 * should run first: it creates the controller prefab once and sets go, the object every button
 * sends its message to. ShareController stores islevel and layer in is_levels and layers. It then
 * gives each button an image and a message name, chosen by the system language and by islevel.
 * When pressed, a button's message reaches a ShareGameobject method, which calls one of the Share*
 * methods here. Each Share* method sets sharePlatform, takes a screenshot for non-level shares and
 * passes content from RXMoreJson to the SDK.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class RXShare
{

	/// <summary>
	/// Set to true only when CreateShareSDK instantiates the prefab; nothing in this file resets
	/// it.
	/// </summary>
	static public bool finish = false;
    /// <summary>
    /// Every Share* method calls this, so it must be set first, either by CreateShareSDK or by
    /// ShareGameobject.Start; until then it is null.
    /// </summary>
    public static ShareSDK sdk;
    /// <summary>
    /// 1 for Weibo and WeChat Moments, 2 for Facebook and Twitter. ShareGameobject.CreateText reads
    /// it in the share callback to choose the successC/failC or successO/failO popup.
    /// </summary>
    public static int sharePlatform;

    /// <summary>
    /// Unity layer that ShareGameobject.CreateTexture gives the result popup; set by
    /// ShareController or ShareLockLevelUI.Share.
    /// </summary>
    public static int layers;
    /// <summary>
    /// 0 means an ordinary share, which saves the screen before sharing; any other value skips the
    /// capture and is forwarded to RXMoreJson.ShareContent.
    /// </summary>
    public static int is_levels;

    /// <summary>
    /// Button target for every share button; assigned only on the branch of CreateShareSDK that
    /// instantiates the prefab.
    /// </summary>
    static public GameObject go = null;
    /// <summary>
    /// Looks for the "(Clone)" name that Unity gives an instantiated copy, so a second call finds
    /// the existing controller instead of creating another; that path only refreshes sdk.
    /// </summary>
    static public void CreateShareSDK()
    {
		if (GameObject.Find ("ShareController(Clone)") == null) 
		{
			// If the prefab is missing, the cast gives null and the GetComponent call on the next
			// line throws.
			go = GameObject.Instantiate (Resources.Load ("MoreGame/ShareController")) as GameObject;
			sdk = go.GetComponent<ShareSDK>();
			finish = true;
		}
        else
	        {
	            // This branch leaves go and finish as they were.
	            sdk = GameObject.Find("ShareController(Clone)").GetComponent<ShareSDK>();
	        }
       
    }

    /// <summary>
    /// sharePlatform is set before the share starts, so the result callback already knows which
    /// popup family to show.
    /// </summary>
    static public void ShareWeiBo()
    {         
        sharePlatform = 1;     
        // The capture happens before ShareContent builds the content; level shares (any nonzero
        // is_levels) never capture.
        if (is_levels == 0) {
            RXMoreJson.SaveScreen ();
        }
        // The first argument is 1 in the Weibo and WeChat methods and 0 in the Facebook and
        // Twitter ones.
        Hashtable content = RXMoreJson.ShareContent (1, is_levels, PlatformType.SinaWeibo);
		// The outcome comes back through the shareHandler that ShareGameobject registers, not as a
		// return value here.
		sdk
			.ShareContent (PlatformType.SinaWeibo, content);
    }

    /// <summary>
    /// Same sequence as ShareWeiBo, with WeChat Moments as the platform.
    /// </summary>
    static public void ShareWeiXin()
    {       
        sharePlatform = 1;     
        if (is_levels == 0) {
            RXMoreJson.SaveScreen ();
        }
        Hashtable content = RXMoreJson.ShareContent (1, is_levels, PlatformType.WeChatMoments);
        sdk.ShareContent (PlatformType.WeChatMoments, content);
    }

	/// <summary>
	/// Setting sharePlatform to 2 makes the callback pick the successO/failO popups.
	/// </summary>
	static public void ShareFaceBook()
	{
		sharePlatform = 2;
        if (is_levels == 0) {
            RXMoreJson.SaveScreen ();
        }
		Hashtable content = RXMoreJson.ShareContent (0,is_levels             
		                                             ,PlatformType.Facebook);
		sdk
			.ShareContent(PlatformType.Facebook,content);
	}

	/// <summary>
	/// Mirrors ShareFaceBook with Twitter as the platform, including sharePlatform 2 and first
	/// argument 0.
	/// </summary>
	static public void ShareTwitter()
	{
		sharePlatform = 2;      

        if (is_levels == 0) {
            RXMoreJson.SaveScreen ();
        }
		Hashtable content = RXMoreJson.ShareContent (0,is_levels             
		                                             ,PlatformType.Twitter);
		sdk
			.ShareContent(PlatformType.Twitter,content);
	}

    /// <summary>
    /// The weixin slot shows WeChat in a Chinese locale and Facebook elsewhere; the weibo slot
    /// shows Weibo or Twitter. A button without a tk2dSprite needs a SpriteRenderer and gets a
    /// Sprite built from a Resources texture. Otherwise it gets an entry by index from the tk2d
    /// collection. The level index is the normal index plus 4: WeChat 3/7, Weibo 2/6, Facebook 0/4,
    /// Twitter 1/5.
    /// </summary>
    static public void ShareController(GameObject weixin,GameObject weibo,int islevel,int layer)
    {
        // These are stored before any branch, so the later Share* call and the popup placement use
        // this call's values.
        is_levels = islevel;
        layers = layer;

        // Only Chinese and ChineseSimplified take this branch; every other language,
        // ChineseTraditional included, gets Facebook and Twitter.
        if (Application.systemLanguage == SystemLanguage.Chinese 
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            //////////////////////////国内语言////////////////////////////////
            if (weixin.GetComponent<tk2dSprite>() == null)
            {
                // Any nonzero islevel selects the "_level" art, matching the is_levels == 0 test
                // in the Share* methods.
                if (islevel == 0)
                {
                    Texture2D weixintex = Resources.Load("mm_but_weixin") as Texture2D;
                    // The sprite covers the whole texture with a centred pivot; a missing texture
                    // gives null here and the width access throws.
                    Sprite weixinsprite = Sprite.Create(weixintex, new Rect(0, 0, weixintex.width, weixintex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = weixinsprite;
                }
                else
                {
                    Texture2D weixintex = Resources.Load("mm_but_weixin_level") as Texture2D;
                    Sprite weixinsprite = Sprite.Create(weixintex, new Rect(0, 0, weixintex.width, weixintex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = weixinsprite;
                }

                // The message name must equal a public method on the target; go must already be
                // set by CreateShareSDK.
                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "WEIXIN";              
            }
            else
            {             
                if (islevel == 0)
                {
                    // Each tk2d branch loads the same collection and uses the index alone to pick
                    // the picture.
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    // Index 3 is the normal WeChat entry; the level variant below uses 7.
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 3);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 7);  
                }
                

                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "WEIXIN"; 
            }

            // The second button is checked on its own, so the two buttons may use different
            // renderers.
            if (weibo.GetComponent<tk2dSprite>() == null)
            {
                if (islevel == 0)
                {
                    Texture2D weibotex = Resources.Load("mm_but_weibo") as Texture2D;
                    Sprite weibosprite = Sprite.Create(weibotex, new Rect(0, 0, weibotex.width, weibotex.height), new Vector2(0.5f, 0.5f));
                    weibo.GetComponent<SpriteRenderer>().sprite = weibosprite;
                }
                else
                {
                    Texture2D weibotex = Resources.Load("mm_but_weibo_level") as Texture2D;
                    Sprite weibosprite = Sprite.Create(weibotex, new Rect(0, 0, weibotex.width, weibotex.height), new Vector2(0.5f, 0.5f));
                    weibo.GetComponent<SpriteRenderer>().sprite = weibosprite;
                }

                weibo.GetComponent<tk2dButton>().targetObject = go;
                weibo.GetComponent<tk2dButton>().messageName = "WEIBO";
            }
            else
            {             
                if (islevel == 0)
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    // Weibo uses 2 for normal shares and 6 for level shares.
                    weibo.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 2);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weibo.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 6);
                }

                weibo.GetComponent<tk2dButton>().targetObject = go;
                weibo.GetComponent<tk2dButton>().messageName = "WEIBO";
            }
        }
        /////////////////////////国外语言///////////////////////////////////////
        else
        {
            // In the overseas branch the weixin button is wired to Facebook.
            if (weixin.GetComponent<tk2dSprite>() == null)
            {
                if (islevel == 0)
                {
                    Texture2D facebooktex = Resources.Load("mm_but_f") as Texture2D;
                    Sprite facebooksprite = Sprite.Create(facebooktex, new Rect(0, 0, facebooktex.width, facebooktex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = facebooksprite;
                }
                else
                {
                    Texture2D facebooktex = Resources.Load("mm_but_f_level") as Texture2D;
                    Sprite facebooksprite = Sprite.Create(facebooktex, new Rect(0, 0, facebooktex.width, facebooktex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = facebooksprite;
                }


                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "FACEBOOK";                
            }
            else
            {              
                if (islevel == 0)
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    // Facebook uses 0 for normal shares and 4 for level shares.
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 0);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 4);                  
                }
             

                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "FACEBOOK";
            }

            // In the overseas branch the weibo button is wired to Twitter.
            if (weibo.GetComponent<tk2dSprite>() == null)
            {
                if (islevel == 0)
                {
                    Texture2D twittertex = Resources.Load("mm_but_w") as Texture2D;
                    Sprite twittersprite = Sprite.Create(twittertex, new Rect(0, 0, twittertex.width, twittertex.height), new Vector2(0.5f, 0.5f));
                    weibo.GetComponent<SpriteRenderer>().sprite = twittersprite;
                }
                else
                {
                    Texture2D twittertex = Resources.Load("mm_but_w_level") as Texture2D;
                    Sprite twittersprite = Sprite.Create(twittertex, new Rect(0, 0, twittertex.width, twittertex.height), new Vector2(0.5f, 0.5f));
                    weibo.GetComponent<SpriteRenderer>().sprite = twittersprite;
                }

                weibo.GetComponent<tk2dButton>().targetObject = go;
                weibo.GetComponent<tk2dButton>().messageName = "TWITTER";
            }
            else
            {               
                if (islevel == 0)
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    // Twitter uses 1 for normal shares and 5 for level shares.
                    weibo.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 1);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weibo.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 5);                  
                }
              

                weibo.GetComponent<tk2dButton>().targetObject = go;
                weibo.GetComponent<tk2dButton>().messageName = "TWITTER";
            }
        }

    }

    /// <summary>
    /// Single-button form of the overload above: it stores the same state and sets up only the
    /// first slot, WeChat in a Chinese locale and Facebook elsewhere, with the same images and
    /// indices.
    /// </summary>
    static public void ShareController(GameObject weixin, int islevel, int layer)
    {
        is_levels = islevel;
        layers = layer;

        // Uses the same language test as the two-button overload, so both overloads agree on which
        // platform a locale gets.
        if (Application.systemLanguage == SystemLanguage.Chinese 
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            //////////////////////////国内语言////////////////////////////////
            if (weixin.GetComponent<tk2dSprite>() == null)
            {
                if (islevel == 0)
                {
                    Texture2D weixintex = Resources.Load("mm_but_weixin") as Texture2D;
                    Sprite weixinsprite = Sprite.Create(weixintex, new Rect(0, 0, weixintex.width, weixintex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = weixinsprite;
                }
                else
                {
                    Texture2D weixintex = Resources.Load("mm_but_weixin_level") as Texture2D;
                    Sprite weixinsprite = Sprite.Create(weixintex, new Rect(0, 0, weixintex.width, weixintex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = weixinsprite;
                }

                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "WEIXIN";                
            }
            else
            {
                if (islevel == 0)
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 3);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 7);
                }               

                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "WEIXIN";
            }
        }
        /////////////////////////国外语言///////////////////////////////////////
        else
        {
            if (weixin.GetComponent<tk2dSprite>() == null)
            {
                if (islevel == 0)
                {
                    Texture2D facebooktex = Resources.Load("mm_but_f") as Texture2D;
                    Sprite facebooksprite = Sprite.Create(facebooktex, new Rect(0, 0, facebooktex.width, facebooktex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = facebooksprite;
                }
                else
                {
                    Texture2D facebooktex = Resources.Load("mm_but_f_level") as Texture2D;
                    Sprite facebooksprite = Sprite.Create(facebooktex, new Rect(0, 0, facebooktex.width, facebooktex.height), new Vector2(0.5f, 0.5f));
                    weixin.GetComponent<SpriteRenderer>().sprite = facebooksprite;
                }


                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "FACEBOOK";                
            }
            else
            {
                if (islevel == 0)
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 0);                  
                }
                else
                {
                    GameObject goRoot = Resources.Load(@"Rx_share_all_spritecollition Data/Rx_share_all_spritecollition") as GameObject;
                    tk2dSpriteCollectionData Moregameshares = goRoot.GetComponent<tk2dSpriteCollectionData>();
                    weixin.GetComponent<tk2dSprite>().SetSprite(Moregameshares, 4);                  
                }


                weixin.GetComponent<tk2dButton>().targetObject = go;
                weixin.GetComponent<tk2dButton>().messageName = "FACEBOOK";
            }
        }

    }
}
