/*
 * At Awake, puts the obstacle in one of three lanes at random, then puts the apple set in one of
 * the other two lanes, so the two never share an x.
 */
using UnityEngine;

public class config_position_alt_obstacle : MonoBehaviour {

  public GameObject obstacle;
  public GameObject appleSet;
  private int obstacleIDX;

  private Vector3 obstaclePOS;
  private Vector3 appleSetPOS;

  void Awake(){
    //set position of obstacle, alt, and apple
    obstacleIDX = Random.Range(1,4);

    obstaclePOS = obstacle.transform.position;
    appleSetPOS = appleSet.transform.position;

    if(obstacleIDX == 1){
      obstaclePOS.x = -1.5F;
      //pick a random apple placement
      int randomAppleConfig = Random.Range(1,3);
      if(randomAppleConfig == 1){
        appleSetPOS.x = 0;
      }else{
        appleSetPOS.x = 1.5F;
      }
    }else if(obstacleIDX == 2){
      obstaclePOS.x = 0;
      //pick a random apple placement
      int randomAppleConfig = Random.Range(1,3);
      if(randomAppleConfig == 1){
        appleSetPOS.x = -1.5F;
      }else{
        appleSetPOS.x = 1.5F;
      }
    }else if(obstacleIDX == 3){
      obstaclePOS.x = 1.5F;
      //pick a random apple placement
      int randomAppleConfig = Random.Range(1,3);
      if(randomAppleConfig == 1){
        appleSetPOS.x = -1.5F;
      }else{
        appleSetPOS.x = 0;
      }
    }
    obstacle.transform.position = obstaclePOS;
    appleSet.transform.position = appleSetPOS;
  }
}
