/*
 * Persistent share controller component that receives button messages and SDK callbacks. Awake
 * keeps the first instance alive across scene loads. Start attaches the result handlers to the
 * ShareSDK on the same object and hands it to RXShare. WEIXIN, WEIBO, FACEBOOK and TWITTER are the
 * message targets that RXShare.ShareController wires to the buttons. ShareResultHandler records
 * the outcome in RXMoreJson, may load a pending scene, then shows a popup chosen by
 * RXShare.sharePlatform on RXShare.layers.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareGameobject : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to wake; later copies leave it unchanged.
    /// </summary>
    public static ShareGameobject instance;
    void Awake()
    {
        if (instance==null)
        {
            instance = this;
            // Keeps the object, with its ShareSDK, alive through scene changes, so callbacks still
            // arrive after the LoadLevel in ShareResultHandler.
            DontDestroyOnLoad(transform.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Needs a ShareSDK on the same GameObject; otherwise ssdk is null and the handler
        // assignments throw.
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.authHandler = AuthResultHandler;
        ssdk.shareHandler = ShareResultHandler;
        ssdk.showUserHandler = GetUserInfoResultHandler;
        ssdk.getFriendsHandler = GetFriendsResultHandler;
        ssdk.followFriendHandler = FollowFriendResultHandler;


        // RXShare.sdk takes the registered controller's ShareSDK, so a later copy in a reloaded scene,
        // destroyed with that scene, never replaces it.
        RXShare.sdk = instance.ssdk;
    }
    int reqID;
    public ShareSDK ssdk;

    /// <summary>
    /// The four method names must match the messageName strings set in RXShare.ShareController,
    /// because the buttons call them by name.
    /// </summary>
    public void WEIXIN()
    {
        RXShare.ShareWeiXin();
	}

	public void WEIBO()
	{
        RXShare.ShareWeiBo();
    }

	public void FACEBOOK()
	{

        RXShare.ShareFaceBook();
    }

	public void TWITTER()
	{
        RXShare.ShareTwitter();       
    }


    //---------------------------回调函数--------------------------------   
    void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Only logs the result; a state other than Success, Fail or Cancel does nothing.
        if (state == ResponseState.Success)
        {
            print("authorize success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Records the outcome in RXMoreJson. On success, a pending scene name is loaded once and
        // cleared. Fail and Cancel clear it without loading, so a pending scene never outlives one
        // share attempt.
        if (state == ResponseState.Success)
        {
            Debug.Log("share successfully - share result :");
            Debug.Log(MiniJSON.jsonEncode(result));
            RXMoreJson.shareSucess = true;
            // shareSucess was just set to true, so in practice this checks only whether a scene
            // name is pending.
            if (RXMoreJson.shareSucess&&RXMoreJson.sharelocksencename!=string.Empty)
            {
                Application.LoadLevel(RXMoreJson.sharelocksencename);
                // The name is cleared after the load request so a later successful share does not
                // load it again.
                RXMoreJson.sharelocksencename = string.Empty;
            }
            
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
            RXMoreJson.shareSucess = false;           
            RXMoreJson.sharelocksencename = string.Empty;
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
            RXMoreJson.shareSucess = false;
            RXMoreJson.sharelocksencename = string.Empty;
        }
        // Runs for every state, so a cancelled share also shows the failure popup.
        CreateText(RXShare.sharePlatform, state);
    }

    void GetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void FollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// Platform 1 uses the C popups and 2 uses the O popups. Any other value, such as the default 0
    /// before any Share* call, shows nothing. Every state except Success counts as failure.
    /// </summary>
    void CreateText(int platform, ResponseState res)
    {
        switch (platform)
        {
            case 1:
                if (res == ResponseState.Success)
                {
                    GameObject go = Resources.Load(@"MoreGame/successC") as GameObject;
                    CreateTexture(go);
                }
                else
                {
                    GameObject go = Resources.Load(@"MoreGame/failC") as GameObject;
                    CreateTexture(go);
                }

                break;
            case 2:
                if (res == ResponseState.Success)
                {
                    GameObject go = Resources.Load(@"MoreGame/successO") as GameObject;
                    CreateTexture(go);
                }
                else
                {
                    GameObject go = Resources.Load(@"MoreGame/failO") as GameObject;
                    CreateTexture(go);
                }

                break;
                
            default:
                break;
        }
    }


    void CreateTexture(GameObject go)
    {
        // The layer and sorting settings are written onto the loaded prefab before Instantiate, so
        // the copy inherits them.
        go.layer = RXShare.layers;       
        // The last entry of SortingLayer.layers is the last-defined sorting layer, which draws
        // above the others; the prefab needs a SpriteRenderer.
        go.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers[SortingLayer.layers.Length-1].name;
        go.GetComponent<SpriteRenderer>().sortingOrder = 105;
        GameObject.Instantiate(go);
    }

}
