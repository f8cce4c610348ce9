/*
 * Swaps the main textures on shared material assets to match the current season and apple colour.
 * Awake publishes the instance through the static CM and disables the component; Start, which
 * Unity calls only once the component is enabled, reads the season from the UI singleton and sets
 * red apples.
 */
using UnityEngine;

public class coloringManager : MonoBehaviour {

  public static coloringManager CM;

  private UI UIS;
  public Material atlasMat;
  public Texture textureAtlasWinter;
  public Texture textureAtlasFall;
  public Texture textureAtlasSummer;
  public Texture textureAtlasSugarRush;

  public Material appleMat;
  public Texture appleTexRed;
  public Texture appleTexGreen;

  public Material platform;
  public Texture platformWinter;
  public Texture platformFall;
  public Texture platformSummer;
  public Texture platformSugarRush;

  void Awake(){
    CM = this;
    this.enabled = false;
  }

  void Start(){
    UIS = UI.uiScript;
    updateAtlasMaterial();
    colorApples("red");
  }

  /// <summary>
  /// Assigning to the materials themselves changes every renderer that shares them at once. A
  /// season string that matches none of the four branches leaves both textures as they were.
  /// </summary>
  public void updateAtlasMaterial(){
    if(UIS.season == "winter"){
      atlasMat.mainTexture = textureAtlasWinter;
      platform.mainTexture = platformWinter;
    }else if(UIS.season == "fall"){
      atlasMat.mainTexture = textureAtlasFall;
      platform.mainTexture = platformFall;
    }else if(UIS.season == "summer"){
      atlasMat.mainTexture = textureAtlasSummer;
      platform.mainTexture = platformSummer;
    }else if(UIS.season == "sugar_rush"){
      atlasMat.mainTexture = textureAtlasSugarRush;
      platform.mainTexture = platformSugarRush;
    }
  }

  /// <summary>
  /// Any value other than exactly "green", including null, selects the red texture.
  /// </summary>
  public void colorApples(string color){
    if(color == "green"){
      appleMat.mainTexture = appleTexGreen;
    }else{
      appleMat.mainTexture = appleTexRed;
    }
  }
}
