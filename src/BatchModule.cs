/*
 * Grants ad removal through the Batch unlock service and shows a confirmation screen. Start
 * registers three unlock callbacks, starts the plugin, and asks for a restore of earlier unlocks
 * while ads are still on and the firstlaunch preference is 0. Both the automatic-offer callback
 * and the restore-success callback call setAchat when a feature with reference AD_FREE arrives.
 * setAchat stores the flag, sets Config.NOADS and raises showDialog, which OnGUI draws until its
 * button is pressed and the menu scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

using Batch;

public class BatchModule : MonoBehaviour {
  private Batch.BatchPlugin BatchPlugin;
  public bool showDialog;
  private GUISkin guiskin;
  
  public Texture2D fond;
  private float padY_14;
  private float padX_10;
  
  // Use this for initialization
  void Start () {

    padY_14 = 14*Config.HeightRealRatio; 
    padX_10 = 10*Config.WidthRatio;
    
    showDialog=false;

    guiskin = (GUISkin)Resources.Load("MainGui");

    // The plugin must be a component on this same GameObject.
    BatchPlugin =
        (BatchPlugin)this.gameObject.GetComponent(typeof(BatchPlugin));


    BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
    BatchPlugin.Unlock.RestoreSuccess += BatchRestoreSuccess;
    BatchPlugin.Unlock.RestoreFailed += BatchRestoreFailed;
    BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID";
    BatchPlugin.StartPlugin (new Batch.Config() { AndroidAPIKey = "YOUR_BATCH_API_KEY" });

    int fl = PlayerPrefs.GetInt("firstlaunch",0);

    // Restore runs only when ads are still shown and the firstlaunch preference reads its default
    // 0.
    if(!Config.NOADS && fl==0)
	    BatchPlugin.Unlock.Restore();
	  
	  
  }
  
  void BatchRedeemAutomaticOffer(Batch.Offer offer){

        foreach(Feature f in offer.Features){
                string wallet = f.Reference;
                string value = f.Value;
                if(wallet=="AD_FREE"){
        		if (Config.DEBUG)
        		        Utils.Log ("OFFER  :  "+ wallet + " -- " + value);
        	    setAchat();
                }
        }
  
  }

  void BatchRestoreSuccess(List<Feature> features){

        foreach(Feature f in features){
                string wallet = f.Reference;
                string value = f.Value;
                if(wallet=="AD_FREE"){
        		if (Config.DEBUG)
        		Utils.Log ("RESTORE  :  "+ wallet + " -- " + value);
        	    setAchat();
                }
        }
  
  }
  
  void BatchRestoreFailed(FailReason reason){
	if (Config.DEBUG)
	    Utils.Log(reason.ToString());

  }

  void setAchat(){
	  // Because of this guard, repeat grants in one session save the flag and raise the dialog
	  // just once, for example a restore and an offer that both carry AD_FREE.
	  if(!Config.NOADS){
	    if (Config.DEBUG)
    	      Utils.Log ("Purchase Batch OK");
	    PlayerPrefs.SetInt ("mission1", 1);
	    PlayerPrefs.Save();
	    Config.NOADS = true;
		showDialog=true;
	  }


  }
  
  void OnGUI(){
    if(!showDialog)return;
    GUI.skin=guiskin;
    GUI.depth=0;
    GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height) , fond);   
    float width = 380 * Config.WidthRatio;
    float height = 210 * Config.HeightRealRatio;
    float leftAlign = Screen.width / 2f - width /2;
    float topAlign = Screen.height / 2f - height / 2;
    GUI.Box(new Rect (leftAlign, topAlign,width ,height), string.Empty);


    	    int sizeTitre = Mathf.RoundToInt(22*Config.WidthRatio);
    	    GUI.skin.GetStyle("CreditTitre").fontSize=sizeTitre;
    	    Color normalCol = GUI.skin.GetStyle("CreditTitre").normal.textColor;
    	    GUI.skin.GetStyle("CreditTitre").normal.textColor=normalCol;
    	    GUI.Label(new Rect (0, topAlign + 40 * Config.HeightRealRatio , Screen.width,sizeTitre),"Congrats !","CreditTitre");
    	    GUI.skin.GetStyle("CreditTitre").normal.textColor=Color.white;
    	    GUI.Label(new Rect (0, topAlign + 85 * Config.HeightRealRatio , Screen.width,sizeTitre),"Ads have been removed","CreditTitre");
    	    GUI.skin.GetStyle("CreditTitre").normal.textColor=normalCol;

    float width_bt = 75*Config.WidthRatio;
    float height_bt = 50*Config.HeightRealRatio;
    // The button sits in the box's bottom-right corner, inset by half the paddings. With both
    // ratios 1 on a 1280x720 screen, the box starts at (450, 255) and the button at (750, 408),
    // sized 75 by 50.
    if(GUI.Button (new Rect (leftAlign + width - padX_10/2 - width_bt, topAlign + height- padY_14/2 - height_bt, width_bt, height_bt), "","RetourBT")) 
    {

	    showDialog=false;

            if(!Application.isLoadingLevel)        
	            Application.LoadLevel("menu");	  


    }

    // Every event that reaches this OnGUI while the dialog shows is marked used, so GUI code
    // handling it afterwards sees it as already used.
    Event.current.Use();

  }
  

  

}
