/*
 * Proximity mine. When a Player-tagged collider on the Player layer enters its trigger, it turns
 * red, plays its sound and starts counting. Once the count passes 1.436 seconds, ToBomb gives the
 * linked bullet a blast radius of 3, explodes it, creates a GroundBlack mark and removes the mine.
 * An unarmed mine removes itself after 20 seconds with an effect; an armed one waits for its fuse.
 */
using UnityEngine;

public class LandMine : MonoBehaviour
{
    public BaseBullet baseBullet;
    public GameObject redEffect;
    public GameObject blueEffect;
    public GameObject explosionPrefab;
    private AudioSource audio;
    private bool isIn;
    private float inTime;
	// Use this for initialization
	void Start ()
    {
        audio = GetComponent<AudioSource>();
        ShowBlue();
        Invoke("OverSelf", 20);
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(isIn)
        {
            inTime += Time.deltaTime;
            if(inTime>1.436f)
            {
                ToBomb();
            }
        }
	}

    void ToBomb()
    {
        // The area pass runs only in level mode, so the radius matters only there.
        baseBullet.bombRadius = 3;
        baseBullet.ToExplode();
        GroundBlack.Create(transform.position, GroundBlack.BlackType.Normal);
        Destroy(gameObject);
    }

    void OverSelf()
    {
        if (isIn)
        {
            return;
        }
        if (explosionPrefab != null)
        {
            GameObject explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            Destroy(explosion, 3.0f);
        }
        Destroy(gameObject);
    }

    public void ShowBlue()
    {
        audio.Stop();
        inTime = 0;
        isIn = false;
        redEffect.SetActive(false);
        blueEffect.SetActive(true);
    }

    public void ShowRed()
    {
        // Arms only once, so later entries do not restart the timer or the sound.
        if (!isIn)
        {
            audio.Play();
            isIn = true;
            redEffect.SetActive(true);
            blueEffect.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Player") && collider.CompareTag("Player"))
        {
            ShowRed();
        }
    }

    void OnTriggerExit(Collider collider)
    {
    }
}
