using UnityEngine;

public class configActivation : MonoBehaviour {

  public GameObject[] configs;
  private int randomIdx;

  /// <summary>
  /// Leaves exactly one config active, chosen uniformly. An empty array does nothing.
  /// </summary>
  void Awake(){
    //pick a random configuration to activate
    randomIdx = Random.Range(0,configs.Length);
    //loop through configurations to activate correct one
    for(int i = 0; i < configs.Length; i++){
      if(i == randomIdx){
        configs[i].SetActive(true);
      }else{
        configs[i].SetActive(false);
      }
    }
  }

}
