/*
 * Defines spell templates as polylines in SpellFinder's scaled units. Each starts at the origin,
 * with negative y lying below the start. A matched name is used as a key into SpellBook's objects,
 * so it must equal a spell object's name.
 */
using System.Collections.Generic;
using UnityEngine;
public class SpellTrails
{
	/// <summary>
	/// Keys are arrays compared by reference, so templates are found only by enumerating the keys.
	/// </summary>
	public static readonly Dictionary<Vector3[], string> spellTrailsDictionary = new Dictionary<Vector3[], string>();
	static SpellTrails()
	{
		Vector3[] summonimp=new Vector3[]{new Vector3(0,0,0),new Vector3(5,0,0),
				new Vector3(10,0,0),
				new Vector3(15,-5,0),
				new Vector3(15,-10,0),
				new Vector3(10,-15,0),
				new Vector3(5,-15,0),
				new Vector3(0,-15,0)};
		Vector3[] fireball=new Vector3[]{new Vector3(0,0,0),new Vector3(0,-5,0),
				new Vector3(0,-10,0),
				new Vector3(5,-10,0),
				new Vector3(10,-10,0),
				new Vector3(15,-10,0),
				new Vector3(20,-10,0),
				new Vector3(25,-10,0)};
		Vector3[] icerock=new Vector3[]{new Vector3(0,0,0),new Vector3(5,5,0),
				new Vector3(10,5,0),
				new Vector3(15,0,0),
				new Vector3(15,-5,0),
				new Vector3(10,-10,0),
				new Vector3(5,-10,0),
				new Vector3(0,-5,0),
				new Vector3(0,0,0)};
		Vector3[] summonstone=new Vector3[]{new Vector3(0,0,0),new Vector3(0,-5,0),
				new Vector3(0,-10,0),
				new Vector3(0,-15,0),
				new Vector3(-5,-15,0),
				new Vector3(-10,-15,0),
				new Vector3(-15,-10,0),
				new Vector3(-15,-5,0),
				new Vector3(-15,0,0)};
		
		// ThunderBolt and ForceField share their first six points. Both need the step onto point 6
		// to pass 75, and that is where they differ.
		Vector3[] thunderbolt=new Vector3[]{new Vector3(0,0,0),new Vector3(5,0,0),
				new Vector3(10,0,0),new Vector3(15,0,0),new Vector3(20,0,0),new Vector3(25,0,0),new Vector3(30,0,0),new Vector3(35,0,0)};
		
		Vector3[] forcefield=new Vector3[]{new Vector3(0,0,0),new Vector3(5,0,0),
				new Vector3(10,0,0),new Vector3(15,0,0),new Vector3(20,0,0),new Vector3(25,0,0),new Vector3(25,-5,0),new Vector3(25,-10,0)};

		// Three-point templates earn 33 per point, so only a trace reaching the last point (99)
		// passes; 66 does not.
		Vector3[] arcaneshots=new Vector3[]{new Vector3(0,0,0),new Vector3(10,10,0),
				new Vector3(20,0,0)};
				
		Vector3[] firetrap=new Vector3[]{new Vector3(0,0,0),new Vector3(10,-10,0),
				new Vector3(20,0,0)};

		Vector3[] impLord=new Vector3[]{new Vector3(0,0,0),new Vector3(10,-10,0),
				new Vector3(0,-20,0)};

		spellTrailsDictionary.Add(fireball, "FireBall");
		spellTrailsDictionary.Add(summonimp, "SummonImp");
		spellTrailsDictionary.Add(icerock, "IceRock");
		spellTrailsDictionary.Add(summonstone, "SummonStone");	
		spellTrailsDictionary.Add(thunderbolt, "ThunderBolt");
		spellTrailsDictionary.Add(forcefield, "ForceField");	
		spellTrailsDictionary.Add(arcaneshots, "ArcaneShots");	
		spellTrailsDictionary.Add(firetrap, "FireTrap");	
		
		spellTrailsDictionary.Add(impLord, "ImpLord");	
		
	}
}
