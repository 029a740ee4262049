/*
 * When the hero hits an object tagged "Enmy", it fades and disables the hero, shows its explosion
 * object and tells GameController the game is over. RecoveryHero reverses each of these steps and
 * puts the hero back at (0, -1, 0). The hero needs a tk2dSprite, a MeshCollider, a Rigidbody and
 * an "Effect/HeroTrail" particle child.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HeroState : MonoBehaviour {

	private GameController gc;

	public GameObject Explosion;

	private tk2dSprite heroSprite;
	private ParticleSystem tailPs;


	void Awake() {		
		gc = FindObjectOfType<GameController>();
		heroSprite = GetComponent<tk2dSprite>();
		tailPs = transform.Find("Effect").Find("HeroTrail").GetComponent<ParticleSystem>();
	}

	void OnCollisionEnter(Collision collision) {

		if (collision.transform.tag == "Enmy") {
			print ("Game Over!!!!!!!!!!");
			
			StartCoroutine(HeroDeadAndExplosion());
			gc.GameOver();
			StopCoroutine("HeroDeadAndExplosion");
		}
	}
	
	IEnumerator  HeroDeadAndExplosion() {

		// FadeToZero returns immediately, so the 0.3 second fade runs while the remaining steps
		// apply in the same frame.
		FadeToZero(.3f);
		//关闭碰撞检测
		GetComponent<MeshCollider>().enabled = false;
		//关闭尾气
		tailPs.enableEmission = false;
		//关闭物理效果
		rigidbody.isKinematic = true;
		//播放爆炸
		Explosion.SetActive(true);
		yield return new WaitForSeconds(.6f);

		
	}
	public void  FadeToZero(float time) {

		// Tweens only the alpha of the sprite color to 0, reading and writing it through the
		// getter and setter lambdas.
		DOTween.ToAlpha(()=>heroSprite.color, x => heroSprite.color = x, 0, time);
	}

	[ContextMenu("Recovery Hero")]
	public void RecoveryHero() {
		//复原尾气
		tailPs.enableEmission = true;
		//复原碰撞
		GetComponent<MeshCollider>().enabled = true;
		//复原sprite
		heroSprite.color = Color.white;
		//复原物理效果
		rigidbody.isKinematic = false;
		//复原位置
		transform.position =new Vector3(0,-1,0);
		//取消爆炸
		Explosion.SetActive(false);
	}
	
}
