/*
 * Inspector-tunable numbers: score per minion, monster and boss, hostage penalty and bonus, boss
 * projectile score, and power gained per enemy kind.
 */
using UnityEngine;

public class GameValueManageur : MonoBehaviour {

  public float MinionScore = 500;
  public float MonsterScore = 1000;
  public float BossScore = 10000;
  public float HosatageLoseScore = -500;
  public float HosatageBonusScore = 1000;
  public float BossProjectileScore = 200;


  public float MinionGainPower = 10;
  public float MonsterGainPower = 20;
  public float BossGainPower = 30;

}
