/*
 * Holds a tank's upgrade levels and turns skill IDs into settings on the parent Cannon, and on the
 * TankController or PKTankAI when present. Awake caches those parent components, keeps the
 * cannon's original bullet prefab as the normal bullet, and then grants the default skills for
 * tankID. AddSkill sends IDs 0 to 28 to Add or Change methods, each of which raises a level, caps
 * it where a cap exists and sets skillFull at the same index. Many of them push derived values
 * such as start points, burst fire, power and bullet speed straight into the cannon. Update runs
 * two timers: one pulls nearby EXTools toward the tank, the other drops land mines.
 */
using UnityEngine;
using System.Collections.Generic;
public class CannonSet : MonoBehaviour {
		/// <summary>
		/// Picks the default skills in AddTankDefaultSkill; only IDs 2 to 8 have any.
		/// </summary>
		public int tankID=1;
		[HideInInspector]
		public BulletType bulletType;
		public enum BulletType
		{
				NormalBullet,
				LightBullet,
				FollowBullet,
				ThrowBullet,
		};
		private Cannon cannon ;
		private TankController player ;
		private PKTankAI tankAI;
		/// <summary>
		/// Forward starts at 1 so the tank has forward start points from the beginning; the other
		/// mounts start at 0, which GetTransformArr turns into an empty array.
		/// </summary>
		private int forwardLevel=1;
		private int backLevel=0;
		private int sideLevel=0;
		/// <summary>
		/// Level 1 means single shots; ChangeRunFire turns on bursts from 2 upward.
		/// </summary>
		private int runFireLevel=1;
		private int passWallLevel=0;
		private int autoShooterLevel=0;
		private int armorLevel=0;
		private int bulletKeepLevel=0;
		private int bulletSpeedLevel=0;
		private int reloadTimeLevel=0;
		private int addHitLevel=0;
		private bool appealEX=false;
		private float exCheckTime=0;
		[HideInInspector]
		public float doubleHitRate=0;
		[HideInInspector]
		public float byHitAddHealthRate=0;
		[HideInInspector]
		public float destroyAddHealthRate=0;
		[HideInInspector]
		public int wallBackLevel=1;
		[HideInInspector]
		public float addEXHealthValue=1;
		[HideInInspector]
		public float addEXScale=1;
		[HideInInspector]
		public bool followLandMind;
		private float landMindTime=0;
		[HideInInspector]
		public int passTankLevel=0;
		[HideInInspector]
		public bool [] skillFull=new bool[50];
		
		public CannonStartPoint cannonStartPointForward;
		public CannonStartPoint cannonStartPointBack;
		public CannonStartPoint cannonStartPointLeft;
		public CannonStartPoint cannonStartPointRight;
		public PKShield pkShield;
		public GameObject elightBulletPrefab;
		public GameObject followBulletPrefab;
		public GameObject throwBulletPrefab;
		public GameObject normalBulletPrefab;
		public GameObject landMindPrefab;
	public PKAutoShooter pkAutoShooter;
		private int addHealthLevel=0;
		private int addMoveSpeedLevel=0;
		/// <summary>
		/// The order matters: normalBulletPrefab must be read from the cannon before
		/// ChangeNormalBullet uses it, and default skills come last so a default bullet type such
		/// as tankID 5's light bullet replaces the normal one.
		/// </summary>
		void Awake ()
		{
				cannon = GetComponentInParent<Cannon> ();
								
				player = GetComponentInParent<TankController> ();
				tankAI = GetComponentInParent<PKTankAI> ();
				normalBulletPrefab=cannon.bulletPrefab;
				
				ChangeNormalBullet();
				ChangeBulletSpeed ();
				AddTankDefaultSkill ();
		}
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
				AppealEXUpDate();
				LandMindUpDate();
		}
		private void AppealEXUpDate()
		{
				if(appealEX)
				{
						exCheckTime+=Time.deltaTime;
						// Checks about five times a second rather than every frame.
						if(exCheckTime>0.2f)
						{	
								exCheckTime=0;
								
								
								for (int i=0; i<ListedMonoBehaviour<EXTools>.All.Count; i++) {
										
										// Distance is measured from the root transform, so the
										// whole tank is the reference point.
										if (Vector3.Distance (transform.root.position, ListedMonoBehaviour<EXTools>.All [i].transform.position) <=2.5f) {
												
												ListedMonoBehaviour<EXTools>.All [i].AddMoveTarget (transform.root);												
												
										}
								}														
								
						}
						
				}
		}
		private void LandMindUpDate()
		{
				if (followLandMind) {
						landMindTime+=Time.deltaTime;

						// While the flag is set, one mine spawns at the tank's root every half
						// second and records the root as its shootParent.
						if(landMindTime>=0.5f)
						{
								landMindTime=0;
								GameObject landMindObject=Instantiate(landMindPrefab);
								landMindObject.transform.position=transform.root.position;
								PKLandMind landMind=landMindObject.GetComponent<PKLandMind>();
								landMind.shootParent=transform.root;

						}						
				}
		}
		/// <summary>
		/// Rebuilds the cannon's start points from all four mounts; left and right share sideLevel.
		/// For example, forward 2, back 0 and side 1 give the level-2 forward set plus the level-1
		/// left and right sets, and nothing from the back.
		/// </summary>
		public void ChangeBulletStart()
		{
				List<Transform> list=new List<Transform>();
				for(int i=0;i<cannonStartPointForward.GetTransformArr(forwardLevel).Length;i++)
						list.Add(cannonStartPointForward.GetTransformArr(forwardLevel)[i]);
				for(int i=0;i<cannonStartPointBack.GetTransformArr(backLevel).Length;i++)
						list.Add(cannonStartPointBack.GetTransformArr(backLevel)[i]);
				for(int i=0;i<cannonStartPointLeft.GetTransformArr(sideLevel).Length;i++)
						list.Add(cannonStartPointLeft.GetTransformArr(sideLevel)[i]);
				for(int i=0;i<cannonStartPointRight.GetTransformArr(sideLevel).Length;i++)
						list.Add(cannonStartPointRight.GetTransformArr(sideLevel)[i]);
				
				cannon.bulletStartPoints=list.ToArray();
		}
		public void ChangeRunFire()
		{
				if(runFireLevel>=2)
				{
						// With runFireLevel 3, the cannon fires bursts of up to 3 shots, 0.2
						// seconds apart.
						cannon.autoFireTime=0.2f;
				cannon.maxShootsInRow=runFireLevel;
						SetPower();
				}
				else
				{
						cannon.autoFireTime=0;
						cannon.maxShootsInRow=1;
				}
		}
		public void SetPower()
		{
				// Each hit level adds 10%, and bursts cut each shot's power. For example,
				// addHitLevel 2 and runFireLevel 3 give 1.2 × (0.8 − 0.3) = 0.6.
				float basePower=1+addHitLevel*0.1f;
						if(runFireLevel>=2)
								cannon.power=basePower*(0.8f-runFireLevel*0.1f);
						else
								cannon.power=basePower;
		}
		public void ChangeBulletSpeed()
		{
				cannon.bulletSpeed=GetBulletSpeed();
		}
		public void RandomAddSkill()
		{
				// The integer Range excludes its upper bound, so this gives 0 to 28, which are
				// exactly the IDs AddSkill handles.
				int id=Random.Range(0,29);

				AddSkill(id);
				
		}
		/// <summary>
		/// IDs outside 0 to 28 match no branch and do nothing.
		/// </summary>
		public void AddSkill(int skillID)
		{
		
		if (skillID==0) {

				AddForwardBullet();

		}
		if (skillID==1) {
		
				AddBackBullet();
		
		}
		if (skillID==2) {
		
				AddSideBullet();
		
		}
		if (skillID==3) {
			AddRunFire();

		}
		if (skillID==4) {
			ChangeBigBullet();
			
		}
		if (skillID==5) {
				AddPassWallTime();
			
		}
		if (skillID==6) {
		
				ChangeElightBullet();
		
		}
		if (skillID==7) {
		
				ChangefollowBullet();
		
		}
		if (skillID==8) {
		
				ChangeThrowBullet();
		
		}
		if (skillID==9) {
				AddPKAutoShooter();
			
		}
		if (skillID==10) {
				AddHealthMax();
			
		}
		if (skillID==11) {
				AddEXHealthMax();
			
		}
		if(skillID==12)
		{
				AddArmorLevel();
			
		}
		if(skillID==13)
		{
				AddBulletKeepLevel();
			
		}
		if(skillID==14)
		{
				AddBulletSpeedLevel();
			
		}
		if(skillID==15)
		{
				AddReloadTimeLevel();
			
		}
		if(skillID==16)
		{
				AddMoveSpeedLevel();
			
		}
		if(skillID==17)
		{
				AddPKShield();
			
		}
		if(skillID==18)
		{
				AddAppealEX();
			
		}
		if(skillID==19)
		{
				AddEXAdd();
			
		}
		if(skillID==20)
		{
				AddDoubleHitRate();
			
		}
		if(skillID==21)
		{
				AddByHitAddHealthRate();
			
		}
		if(skillID==22)
		{
				DestroyAddHealthRate();
			
		}
		if(skillID==23)
		{
				AddCameraDistance();
			
		}
		if(skillID==24)
		{
				AddFollowLandMind();
			
		}
		if(skillID==25)
		{
				AddBackWallTime();
			
		}
		if(skillID==26)
		{
				AddPassTankLevel();
			
		}
		if(skillID==27)
		{
				ChangeNormalBullet();
			
		}
		if(skillID==28)
		{
				AddBulletHitLevel();
			
		}
		}
		public void AddTankDefaultSkill()
		{
				if(tankID==2)
				{
						AddSkill(25);
				}
				if(tankID==3)
				{
						AddSkill(0);
				}
				if(tankID==4)
				{
						AddSkill(9);
				}
				if(tankID==5)
				{
						AddSkill(6);
				}
				if(tankID==6)
				{
						AddSkill(7);
				}
				if(tankID==7)
				{
						AddSkill(0);
						// Two forward upgrades take tankID 7 from forwardLevel 1 to 3.
						AddSkill(0);
				}
				if(tankID==8)
				{
						AddSkill(8);
				}
		}
		public void AddStartShield()
		{
				if (pkShield) {
			
						pkShield.ShowThree ();
			}
		}
		public float GetArmorScale()
		{
			
				float scale=1;
				// Each armor level multiplies the scale by 0.8, so level 2 gives 0.64; armorLevel
				// has no cap.
				for (int i=0; i<armorLevel; i++) {
						scale*=0.8f;
				}
				return scale;
		}
		/// <summary>
		/// Lifetime is range divided by speed. At level 0 a normal bullet lives 700 / 700 = 1
		/// second, and a follow bullet lives 700 / 350 = 2 seconds. Throw bullets return
		/// float.MaxValue, so time never ends them.
		/// </summary>
		public float GetBulletKeepTime()
		{
				float speed=GetBulletSpeed();
				float baseDis=700+70*bulletKeepLevel;
				if(bulletType==BulletType.ThrowBullet)
				return float.MaxValue;
				return baseDis/speed;
		}
		public float GetBulletSpeed()
		{
				// Each speed level adds 70, so the cap of 3 gives 910.
				float baseSpeed=700+bulletSpeedLevel*700*0.1f;
				if(bulletType==BulletType.FollowBullet)
						baseSpeed*=0.5f;
				return baseSpeed;
		}
		public void AddForwardBullet()
		{
				forwardLevel++;
				// The cap of 5 matches the five start-point sets in CannonStartPoint; the same
				// holds for back and side.
				if (forwardLevel>=5) {
						forwardLevel=5;
						skillFull[0]=true;
				}
				ChangeBulletStart ();
		}
		public void AddBackBullet()
		{
		backLevel++;
				if (backLevel>=5) {
						backLevel=5;
						skillFull[1]=true;
				}
						ChangeBulletStart ();
		}
		public void AddSideBullet()
		{
				sideLevel++;
				if (sideLevel>=5) {
						sideLevel=5;
						skillFull[2]=true;
				}
						ChangeBulletStart ();
		}
		public void AddRunFire()
		{
				runFireLevel++;
				if (runFireLevel>=5) {
						runFireLevel=5;
						skillFull[3]=true;
				}
						ChangeRunFire ();
		}
		public void ChangeBigBullet()
		{
				skillFull[4]=true;
				cannon.bulletScale=1.3f;			
		}
		public void AddPassWallTime()
		{
				passWallLevel++;
				// Passing walls has one level, so the first call already caps it and sets
				// passWallTime to 1.
				if (passWallLevel>=1) {
						passWallLevel=1;
						skillFull[5]=true;
				}		
				cannon.passWallTime=passWallLevel;
		}
		public void ChangeElightBullet()
		{
				// Light, follow, throw and normal bullets exclude one another: each switch clears
				// the other three flags, and it clears them even when the prefab is missing and
				// the cannon is left unchanged.
				if (elightBulletPrefab) {
						cannon.bulletPrefab = elightBulletPrefab;
						cannon.bulletType=Cannon.BulletType.BounceBullet;
						bulletType=BulletType.LightBullet;
						// Speed is recomputed because it depends on the bullet type; only the
						// follow type halves it.
						ChangeBulletSpeed();
				}
				skillFull[6]=true;
				skillFull[7]=false;
				skillFull[8]=false;
				skillFull[27]=false;
		}
		public void ChangefollowBullet()
		{
				if (followBulletPrefab) {
						cannon.bulletPrefab = followBulletPrefab;
						cannon.bulletType=Cannon.BulletType.BounceBullet;
						bulletType=BulletType.FollowBullet;
						ChangeBulletSpeed();
				}
				skillFull[6]=false;
				skillFull[7]=true;
				skillFull[8]=false;
				skillFull[27]=false;
		}
		public void ChangeThrowBullet()
		{
				if (throwBulletPrefab) {
						cannon.bulletPrefab = throwBulletPrefab;
						cannon.bulletType=Cannon.BulletType.MortarBomb;
						bulletType=BulletType.ThrowBullet;
						ChangeBulletSpeed();
				}
				skillFull[6]=false;
				skillFull[7]=false;
				skillFull[8]=true;
				skillFull[27]=false;
		}
		public void AddPKAutoShooter()
		{
				// With no auto shooter assigned, the call changes nothing, not even the level.
				if (pkAutoShooter) {
						autoShooterLevel++;
						if (autoShooterLevel >= 5) {
								autoShooterLevel = 5;
								skillFull [9] = true;
						}
				
		
						pkAutoShooter.gameObject.SetActive (true);
						pkAutoShooter.SetLevel (autoShooterLevel);
				}
		}
		public void AddHealthMax()
		{
				addHealthLevel++;
			// Only the first call adds one max life and one health; later calls only raise the
			// counter.
			if(addHealthLevel<=1)
			{
				if (player) {
						player.maxLife += 1;
						player.AddHealth (1);
				}	
					
				if (tankAI) {
						tankAI.maxHealth += 1;
						tankAI.health+=1;
				}
			}
				if(addHealthLevel>=1)
				{
						skillFull[10]=true;
				}

		}
		public void AddEXHealthMax()
		{
				// Adds 0.2 per call with no cap; the flag is set on the first call.
				addEXHealthValue+=0.2f;
				skillFull[11]=true;
		}
		public void AddArmorLevel()
		{
				armorLevel++;
				skillFull[12]=true;
		}
		public void AddBulletKeepLevel()
		{
				bulletKeepLevel++;
				if(bulletKeepLevel>=5)
				{
						bulletKeepLevel=5;
						skillFull[13]=true;
				}
		}
		public void AddBulletSpeedLevel()
		{
				bulletSpeedLevel++;
				if(bulletSpeedLevel>=3)
				{
					bulletSpeedLevel=3;
						skillFull[14]=true;
				}
				ChangeBulletSpeed();
		}
		public void AddReloadTimeLevel()
		{
				reloadTimeLevel++;
				// Each of the first three pickups shrinks the reload time, to 0.8, 0.64 and then
				// 0.512 of the base; the third also marks the upgrade full.
				if(reloadTimeLevel<=3)
				{
						cannon.reloadTime*=0.8f;
				}
				if(reloadTimeLevel>=3)
				{
						reloadTimeLevel=3;
						skillFull[15]=true;
				}

		}
		public void AddMoveSpeedLevel()
		{
				addMoveSpeedLevel++;
		// Only the first three calls speed the tank up, so the speed grows at most to 1.1³ ≈ 1.331
		// times.
		if(addMoveSpeedLevel<=3)
		{
				if (player) {
						player.tankMoveSpeed*=1.1f;
				}	
			
			if (tankAI) {
					
					tankAI.nav.speed*=1.1f;
			}
		}
				if(addMoveSpeedLevel>=3)
				{
						skillFull[16]=true;
				}
		}
		public void AddPKShield()
		{
				if (pkShield) {
			
						pkShield.Show ();
				}
				skillFull[17]=true;
		}
		public void AddAppealEX()
		{
				appealEX=true;
				skillFull[18]=true;
		}
		public void AddEXAdd()
		{
				addEXScale+=0.5f;
				skillFull[19]=true;
		}
		public void AddDoubleHitRate()
		{
				doubleHitRate+=20;
				skillFull[20]=true;

		}
		public void AddByHitAddHealthRate()
		{
				byHitAddHealthRate+=5;
				skillFull[21]=true;
		}
		public void DestroyAddHealthRate()
		{
				destroyAddHealthRate+=20;
				skillFull[22]=true;
		}
		public void AddCameraDistance()
		{
				
				
				// The camera height is set only for a player-controlled tank, so AI tanks leave
				// the main camera alone.
				if (player) {
						Camera.main.GetComponent<CameraFollow> ().height = 20;
				}	
				skillFull[23]=true;
		}
		public void AddFollowLandMind()
		{
				followLandMind=true;
				skillFull[24]=true;
		}
		public void AddBackWallTime()
		{
				// The level starts at 1, so four calls reach the cap of 5.
				wallBackLevel++;
				if(wallBackLevel>=5)
				{
						wallBackLevel=5;
						skillFull[25]=true;
				}
		}
		public void AddPassTankLevel()
		{
				passTankLevel++;
				if(passTankLevel>=5)
				{
						passTankLevel=5;
						skillFull[26]=true;
				}
		}
		public void ChangeNormalBullet()
		{
				if (normalBulletPrefab) {
						cannon.bulletPrefab = normalBulletPrefab;
						cannon.bulletType=Cannon.BulletType.BounceBullet;
						bulletType=BulletType.NormalBullet;
						ChangeBulletSpeed();
				}
				skillFull[6]=false;
				skillFull[7]=false;
				skillFull[8]=false;
				skillFull[27]=true;
		}
		public void AddBulletHitLevel()
		{
				addHitLevel++;
			if(addHitLevel>=5)
			{
				addHitLevel=5;
					skillFull[28]=true;
			}
				// Power is recomputed so the new hit level also applies under the burst reduction.
				SetPower();
		}	
}
