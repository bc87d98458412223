/*
 * Level-up star slate that rewinds, stops and replays its slam animation and plays its particle on
 * Start; UpdateUI does nothing.
 */
using UnityEngine;

public class Button_LevelUpItemStar : Button_RubberBandBase {
	
	public TextMesh labelStarNum;
	
	public Animation slamAnimation;
	public ParticleSystem slamParticle;
	
	
	void Start(){
		// sfx
		this.slamAnimation.Rewind();
		this.slamAnimation.Stop();
		this.slamAnimation.Play("level_up@slate_stars");
		this.slamParticle.Play();
	}
	
	
	public override void UpdateUI(){
	
	}
	
}
