/*
 * Draws a ring of foam particles around the object, following the height of the SimpleWaterHigh
 * water and bending with its flow. Start builds the particle array and finds the water; Update
 * then rebuilds every particle's position, colour and size each frame from the water's flow
 * direction and distance percentage and hands them to the particle system.
 */
using UnityEngine;

public class SeaFoam : MonoBehaviour {
	
	private int particleCount = 100;
	private ParticleSystem.Particle[] points;
	
	private float baseDistance = 0.2f;
	private float variableDistance = 0.03f;
	
	private float minSize = 0.03f;
	private float maxSize = 0.3f;
	
	private float sineCurve;
	
	private SimpleWater water;
	private int flowDirection = 1;

	void Start() {
		points = new ParticleSystem.Particle[particleCount];
		for (int i=0;i<particleCount;i++) {
			float angle =(i/(Mathf.PI*2));
			points[i].position = this.transform.position;
			float dist = baseDistance + Random.Range (-variableDistance, variableDistance);
			points[i].position += Vector3.left *  Mathf.Cos(angle)*dist;
			points[i].position += Vector3.forward *  Mathf.Sin(angle)*dist;
			points[i].color = Color.white;
			points[i].size=0.1f;
		}
		// Needs a GameObject named SimpleWaterHigh carrying SimpleWater, since Update reads it
		// every frame.
		water = GameObject.Find ("SimpleWaterHigh").GetComponent<SimpleWater>();
	}
	void Update() {
		transform.position = new Vector3(transform.position.x, water.gameObject.transform.position.y, transform.position.z);

		sineCurve = Mathf.Sin (Time.timeSinceLevelLoad * (Mathf.PI*2) * 0.1f); 
		flowDirection = water.flowDirection;
		float distPercent = water.GetDistancePercentage(); //[0=>1]
		
		float bigWaveLag = (sineCurve+1)/2;
		// smallWaveLag is 1 when the 10-second sine crosses zero and 0 at its peaks; it scales the
		// vertical jitter below.
		float smallWaveLag = 1-Mathf.Abs(sineCurve);
		
		if (flowDirection==-1) {
			bigWaveLag = 1-bigWaveLag;
		}
		float numPerSide = particleCount*0.25f;
		for (int i=0;i<particleCount;i++) {
			
			float ang = ((float)i/particleCount); //[0 => 1]
			
			//Where I am in the wave
			float highBonus = 0; //[0 => 1 => 0]
			float yPercent = 0;
			int itFlow = 1;
			if (i>=(numPerSide*2)) {
				itFlow = -1;
			}
			// Each half of the ring is a 0→1→0 tent: with 100 particles, i=25 and i=75 give 1, i=0
			// and i=50 give 0, and i=40 gives (50-40)/25 = 0.4.
			if (i<numPerSide) {
				yPercent = (i)/numPerSide;
			} else if (i<numPerSide*2) {
				yPercent = ((numPerSide*2)-i)/numPerSide;
			} else if (i<numPerSide*3){
				yPercent = (i-numPerSide*2)/numPerSide;
			} else if (i<numPerSide*4){
				yPercent = (particleCount-i)/numPerSide;
			}
			
			//High bonus
			if (itFlow==flowDirection) {
				highBonus = yPercent;
			} else {
				highBonus = 0;
			}
			points[i].position = this.transform.position;
			float angle = ang*(360)*Mathf.Deg2Rad;
			points[i].position += Vector3.left *  Mathf.Cos(angle)*baseDistance;
			points[i].position += Vector3.forward *  Mathf.Sin(angle)*baseDistance;
			
			if (flowDirection==1) { //This is forward. Stone protects all mid-section
				float otherHeightFactor = (distPercent*highBonus);
				points[i].position += Vector3.forward * (otherHeightFactor*otherHeightFactor) * itFlow;
			} else { //This is back. Waves are all smaller. Concentrated top middle
				// distPercent 0..1 maps to -1..1: at 0.2 it is -0.6, so a second-half particle
				// with highBonus 1 gets (-0.6 × 1.5)² = 0.81, times itFlow -1, moving it 0.81
				// back.
				float otherDPercent = (distPercent-0.5f)*2;
				float otherHeightFactor  = 0;
				if (itFlow==1) {
					if (otherDPercent>0) { 
						otherHeightFactor = otherDPercent * yPercent;
					}
				} else {
					if (otherDPercent<0) { 
						otherHeightFactor = otherDPercent * highBonus  * 1.5f;
					}	
				}
				points[i].position += Vector3.forward * (otherHeightFactor*otherHeightFactor) * itFlow;
			}
			
			// Alpha is highest where yPercent is 0, at the ends of each tent, and scales with
			// distPercent.
			float heightFactor = distPercent*(1-yPercent);
			points[i].color = new Color(0.73f, 0.8f, 0.95f, heightFactor);
			points[i].position += Vector3.up * Random.Range (-variableDistance, variableDistance) * smallWaveLag;
			
			
			points[i].size = Random.Range (minSize, maxSize); 
		}
		particleSystem.SetParticles (points, particleCount);		
	}
}
