/*
 * Drives a tap-to-fly character. Each mouse press plays a sound and pushes its Rigidbody2D upward,
 * while falling below a fixed height or touching any trigger costs a life through lifeHUD. A fall
 * puts the character back at a fixed height with zero velocity. A trigger hit explodes it, pauses
 * the bgMoveAnim tween and restores both one second later through Invoke. doneGame, called from
 * outside, flies it along a fixed path and then reports a win with die(1). Losing the last life
 * reports die(0) and sets isEnd, which stops Update.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;

public class BirdieControler : MainGameScript
{
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public AudioClip explosionFxSound;
    public LifeHUD lifeHUD;
    private Rigidbody2D body;
    public float forceToAdd = 2f;
    public GameObject goodEffectPrefab;
    public GameObject explosionEffectPrefab;
    public DOTweenAnimation bgMoveAnim;
    /// <summary>
    /// Once true, Update returns at once, so no more falls or taps are handled.
    /// </summary>
    private bool isEnd = false;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip explosionFXClip;
    private SoundClip bgClip;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        goodFXClip.RelativeVolume = 0.2f;
        badFXClip = sManager.addSound(badFxSound, "SFX");
        explosionFXClip = sManager.addSound(explosionFxSound, "SFX");
        // Play returns the playing sound, and setting its loop flag keeps the background music
        // repeating.
        sManager.Play(bgClip).loop = true;
    }

    void Update()
    {
        if (isEnd) return;
        //FALL
        if(transform.position.y < -6.5f)
        {
            sManager.Play(badFXClip);
            if (lifeHUD.decreaseLifes() == 0)
            {
                isEnd = true;
                //gameEnd & lost
                DOTween.KillAll();
                // A kinematic body is no longer moved by gravity or forces, so the character stays
                // where the game ended.
                body.isKinematic = true;          
                Debug.Log("end game bad");
                die(0);
                return;
            }
            else
            {
                //reset position and stop it
                transform.position = new Vector3(transform.position.x, -0.02f, transform.position.z);
                // Velocity is cleared so the fall speed is not carried into the reset position.
                gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
        //INPUTS
        if (Input.GetMouseButtonDown(0))
        {
            sManager.Play(goodFXClip);
            body.AddForce(new Vector2(0, forceToAdd));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("BAD HIT");
        sManager.Play(explosionFXClip);
        bgMoveAnim.DOPause();
        Instantiate(explosionEffectPrefab, transform.position, Quaternion.identity);
        // Deactivating the object hides it and stops its Update until RestartSpaceship turns it
        // back on.
        gameObject.SetActive(false);

        Destroy(other.gameObject);

        if (lifeHUD.decreaseLifes() == 0)
        {
            isEnd = true;
            //gameEnd & lost
            DOTween.KillAll();
            body.isKinematic = true;            
            Debug.Log("end game bad");
            die(0);
        }
        else
        {
            Invoke("RestartSpaceship",1f);
        }
    }

    void RestartSpaceship()
    {
        bgMoveAnim.DOPlay();
        gameObject.SetActive(true);
    }

    public void doneGame()
    {
        body.isKinematic = true;
        Instantiate(goodEffectPrefab, transform.position, Quaternion.identity);
        Debug.Log("End game no hit start anim");

        Vector3[] path = new[] {
            new Vector3(0.08757383f,0.03206266f,0),
            new Vector3(5.230169f,1.263003f,0),
            new Vector3(7.992946f,3.998425f,0),
            new Vector3(9.552136f,7.609184f,0) };
        // The tween runs for two seconds at constant speed, and endGameGoodDoneAnim runs only
        // after it finishes.
        transform.DOPath(path, 2.0f,PathType.CatmullRom,PathMode.TopDown2D,10).SetEase(Ease.Linear).OnComplete(endGameGoodDoneAnim);
    }

    void endGameGoodDoneAnim()
    {
        isEnd = true;
        //gameEnd & won
        Debug.Log("End game good");
        die(1);
    }
}
