/*
 * Enemy that chases the object tagged Player while Killstart is set and hurts it on contact
 * through C1_S7.CallDam. Update plays the howl, steers toward the target and fires the dead
 * trigger at zero HP. In the Wolf_Dead state it freezes physics, disables its collider and removes
 * the wolf near the end of the clip. Chasing stops once the target's HP reaches zero.
 */
using UnityEngine;

public class Wolf : Character {

	public int HP;

	public GameObject EX;
	public GameObject mEX;
	public Rigidbody2D rigi;
	public bool Killstart=false;
	public Transform Target;
	public C1_S7 sci;

	public AudioClip langhao;
	public bool shengkong;
	void Start () {
		LoadComponents();
		rigi=GetComponent<Rigidbody2D>();
		Target=GameObject.FindWithTag("Player").transform;
		sci=Target.GetComponent<C1_S7>();
	}

	void Update () {
		sound();
		if(Target!=null)
			killTarget(Target);
		if(HP<=0)
		{
			Character_Ani.SetTrigger("dead");
		}
		if(Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Dead")){
			rigi.isKinematic=true;
			GetComponent<BoxCollider2D>().enabled=false;
			// normalizedTime passes 0.9 at 90% of the first play of the death clip.
			if(Character_Ani.GetCurrentAnimatorStateInfo(0).normalizedTime>0.9f)
			{
				Destroy(gameObject);
			}
		}
		if(sci.HP<=0)
		{
			Killstart=false;
		}
	}
	public void damger(int point)
	{
		// The state info still shows the old state until the animator updates. On a first hit only
		// Play runs; a hit arriving while Wolf_damger already shows sets the dam trigger instead.
		if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_damger")){
			Character_Ani.Play("Wolf_damger");
		}
		if(Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_damger")){
			Character_Ani.SetTrigger("dam");
		}
		HP-=point;
		mEX=Instantiate(EX,new Vector3(transform.position.x,transform.position.y+0.2f,transform.position.z),transform.rotation)as GameObject;
	}

	public void killTarget(Transform target)
	{
		if(Killstart)
		{
			if(transform.position.x>target.position.x)
			{
				// The 0.3 dead zone keeps the wolf from jittering back and forth across the
				// target.
				if(Mathf.Abs(transform.position.x-target.transform.position.x)>0.3f){
					move("Left");
				}
			}
			if(transform.position.x<target.position.x)
			{
				if((Mathf.Abs(transform.position.x-target.transform.position.x)>0.3f)){
					move("Right");
					
				}
			}
			// Inside the dead zone the wolf stops and plays Wolf_Attack, unless it is in a
			// damger-tagged state or Wolf_Dead.
			if(Mathf.Abs(transform.position.x-target.transform.position.x)<=0.3f){
				if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Attack"))
				{
					Idle();
				}
				if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsTag("damger")){
					if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Dead")){
						Character_Ani.Play("Wolf_Attack");
					}
				}
			}
		}
		if(!Killstart)
		{
			if(Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Walk"))
			{
				Idle();
			}
		}
	}

	public void move(string fangxiang)
	{
		if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsTag("damger"))
		{
			if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Dead"))
			{
				if(!Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_Attack"))
				{
					if(fangxiang=="Left")
					{
						// Moves at 0.5 units per second. Positive x scale is kept when going left
						// and negative when going right, so the sprite is mirrored for rightward
						// movement.
						rigi.velocity=new Vector2(-0.5f,rigi.velocity.y);
						transform.localScale=new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
					}
					if(fangxiang=="Right")
					{
						rigi.velocity=new Vector2(0.5f,rigi.velocity.y);
						transform.localScale=new Vector3(-Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);;
					}
					Character_Ani.Play("Wolf_Walk");
				}
			}
		}
	}

	public void Idle()
	{
		Character_Ani.SetTrigger("idle");
		// Only the horizontal velocity is zeroed, so gravity still acts.
		rigi.velocity=new Vector2(0,rigi.velocity.y);
	}

	private void sound()
	{
		// shengkong gates the howl so it plays once, not on every frame spent in Wolf_haojiao.
		if(Character_Ani.GetCurrentAnimatorStateInfo(0).IsName("Wolf_haojiao")&&shengkong)
		{
			mAudio.PlayOneShot(langhao);
			shengkong=false;
		}
	}





	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag=="Player")
		{
			other.GetComponent<C1_S7>().CallDam(5,transform);
		}
	}

}
