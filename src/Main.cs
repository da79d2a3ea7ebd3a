/*
 * Runs a stage-based shooting game. Each stage prefab is loaded from Resources and its hearts are
 * counted; the player drags a bullet sideways and taps to fire it upward until the hit count
 * reaches the heart count. Control flows NewGame → NextLevel → SetupLevelGeneric → (1.5 s later)
 * DoLevelReady → CreateBullet. AddHit drives DoLevelCompleted, which a second later goes on
 * through NextLevel or, after even stages from 2 on, through an interstitial ad. The reached stage
 * is saved in PlayerPrefs under "levelUnlocked", and Update both consumes the ad-closed flag and
 * restarts the game on the first touch after it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using GoogleMobileAds.Api;
using TMPro;
using Debug = UnityEngine.Debug;
using Vector3 = UnityEngine.Vector3;
using UnityEngine;
using UnityEngine.UI;
using Touch = UnityEngine.Touch;

public class Main : MonoBehaviour
{
    
    
    /// <summary>
    /// Path points for the looping heart tweens of SetupLevel2; they are filled there before any
    /// SetupHeart coroutine reads them.
    /// </summary>
    private Vector3[] waypoints;
    public int maxLevels;
    public GameObject Dagger;
    public GameObject BasicHeart;
    public GameObject HeartBullet;
    public Material fullHeart;
    /// <summary>
    /// Hearts of the current stage, rebuilt by each setup method; in SetupLevelGeneric only
    /// children tagged BasicHeart are collected.
    /// </summary>
    private List<GameObject> hearts;
    private List<Tween> tweens;
    /// <summary>
    /// One-based stage number, used as index levelNo-1 into levelsInOrder; set to 0 on game over
    /// and after the last stage.
    /// </summary>
    public int currentLevelNo;
    /// <summary>
    /// AddHit completes the stage when totalHits equals this count, and EndLevel resets totalHits
    /// to 0 for the next stage.
    /// </summary>
    public int totalHearts;
    public int totalHits;
    public LevelManager levelManager;
    private GameObject currentLevel;
    public bool levelReady;
    public GameObject levelDisplay;
    public GameObject currentBullet;
    public Vector2 startPos;
    public Vector2 direction;
    public Text m_Text;
    private string message;
    private float startTime;
    /// <summary>
    /// Time.time of the last shot, used to keep shots at least 0.3 s apart.
    /// </summary>
    private float lastBulletTime;
    /// <summary>
    /// True while a CreateBulletWithDelay coroutine is pending, so a second quick tap cannot queue
    /// another replacement bullet.
    /// </summary>
    private bool isCreatingABullet;
    private bool isGameOver;
    public float bulletScale;
    /// <summary>
    /// Kept so SetupLevelGeneric can stop a pending replacement-bullet coroutine when a new stage
    /// starts.
    /// </summary>
    private IEnumerator bulletCoroutine;
    /// <summary>
    /// Position n-1 holds the prefab number for stage n, so stage 10 loads Level11 and stage 11
    /// loads Level10.
    /// </summary>
    private List<int> levelsInOrder;

    private InterstitialAd interstitial;

    void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        
        levelsInOrder = new List<int> { 1, 2,3,4,5,6,7,8,9,11,10,12,13,14,15,16 };
        // maxLevels follows the list length (16 here), so adding an entry adds a stage.
        maxLevels = levelsInOrder.Count;
        bulletScale = 2f;
        DOTween.Init();
            // NewGame runs only after maxLevels is set, because it uses that value to validate the
            // saved stage.
            NewGame();
       
      
    }

    private bool showingAd;
    
    private void ShowAd()
    {
        // If no interstitial has finished loading, play goes straight to the next stage instead of
        // waiting for a close event that would never arrive.
        if (interstitial.IsLoaded())
        {
            Debug.Log("SHOW AD");
            interstitial.Show();
        }
        else
        {
            NextLevel();
        }
    }
    
    private void PrepareAd()
    {
        RequestInterstitial();
    }

    private void ContinueAfterAd()
    {
        NextLevel();
    }
    /// <summary>
    /// Creates a fresh InterstitialAd on every call and replaces the previous reference. The close
    /// handler is hooked before loading so it is in place whenever the ad shows. NextLevel calls
    /// this for each stage, so the ad for a later even stage is ready only if loading has finished
    /// by then.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleOnAdClosed;
        
        // Create an ad request for a test device.
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }
    
    private bool adJustClosed;
    
    /// <summary>
    /// Only sets a flag; Update performs the continuation, so NextLevel runs inside Unity's frame
    /// loop rather than from the ad callback.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
       interstitial.Destroy();
       adJustClosed = true;
    }

    /// <summary>
    /// A saved stage outside 1..maxLevels (for example 0, or 20 with 16 stages) falls back to 1.
    /// The value is decremented because NextLevel increments before loading: a saved 5 becomes 4,
    /// and stage 5 loads.
    /// </summary>
    public void NewGame()
    {
        currentLevelNo = PlayerPrefs.GetInt("levelUnlocked",1);
        if(currentLevelNo < 1 || currentLevelNo > maxLevels)
        {
            currentLevelNo = 1;
        }
        currentLevelNo--;
        NextLevel();
    }

    /// <summary>
    /// Sets isGameOver so the next touch in Update calls NewGame, which resumes from the saved
    /// stage.
    /// </summary>
    public void DoGameOver()
    {
        EndLevel(currentLevelNo);
        currentLevelNo = 0;
        levelDisplay.GetComponent<TextMeshProUGUI>().SetText("GAME OVER");
        levelDisplay.SetActive(true);
        isGameOver = true;
    }

    /// <summary>
    /// Only children tagged BasicHeart count toward completion. Any bullet, and any pending
    /// replacement bullet, from the previous stage is cleared before the stage is hidden for 1.5 s
    /// behind the STAGE banner.
    /// </summary>
    void SetupLevelGeneric(int levelNo)
    {
        levelDisplay.SetActive(true);
        levelDisplay.GetComponent<TextMeshProUGUI>().SetText("STAGE " + (levelNo));
        hearts = new List<GameObject>();
        string levelPath = "Levels/Level"+ levelsInOrder[levelNo-1];
      
        currentLevel = Instantiate(Resources.Load(levelPath)) as GameObject;
        
        foreach (Transform child in currentLevel.transform)
        {
            if (child.gameObject.CompareTag("BasicHeart"))
            {
                hearts.Add(child.gameObject);
            }
        }
        
        totalHearts = hearts.Count;
        // The flag is reset together with stopping the coroutine; otherwise it would stay true and
        // no replacement bullet would ever be created after a shot.
        if (bulletCoroutine != null)
        {
            StopCoroutine(bulletCoroutine);
            isCreatingABullet = false;
        }
        if (currentBullet != null)
        {
            DestroyBullet(currentBullet);
        }
        currentLevel.SetActive(false);
        StartCoroutine(DoLevelReadyDelayed(1.5f));
    }

    IEnumerator DoLevelReadyDelayed(float time)
    {
        yield return new WaitForSeconds(time);
        DoLevelReady();

    }
    /// <summary>
    /// Reveals the stage, hides the banner and gives the player a fresh bullet at x = 0.
    /// </summary>
    public void DoLevelReady()
    {
      
        levelReady = true;
        currentLevel.SetActive(true);
        levelDisplay.SetActive(false);
        if (currentBullet != null)
        {
            DestroyBullet(currentBullet);
        }
        CreateBullet(0);
    }

    /// <summary>
    /// Unlike SetupLevelGeneric, this collects every direct child as a heart and leaves totalHearts
    /// unchanged.
    /// </summary>
    void SetupLevel1()
    {
        hearts = new List<GameObject>();
      
        currentLevel = Instantiate(Resources.Load("Levels/Level1")) as GameObject;
        
        foreach (Transform child in currentLevel.transform)
        {
            hearts.Add(child.gameObject);
        }
     
       
    }
    
    /// <summary>
    /// Builds three hearts under a new empty parent: one placed at z = -10, and two sliding to
    /// local x = -10 and 10 over 1 s. Each heart's shape starts fully transparent and fades to
    /// alpha 0.56 over 2 s.
    /// </summary>
    void SetupLevel1Test()
    {
        hearts = new List<GameObject>();
        GameObject screen = new GameObject();
        GameObject level = Instantiate(BasicHeart,screen.transform);
        level.transform.localScale = new Vector3(2,2,2);
        level.transform.position = new Vector3(0,0,-10);

        Color nextColor = level.transform.Find("shape").GetComponent<Renderer>().material.color;
        // The same zero-alpha colour is reused for the second and third hearts.
        nextColor.a = 0;
        level.transform.Find("shape").GetComponent<Renderer>().material.color = nextColor;

        level.transform.Find("shape").GetComponent<Renderer>().material.DOFade(0.56f, 2f);


        hearts.Add(level);
        
        level = Instantiate(BasicHeart,screen.transform);
        level.transform.localScale = new Vector3(2,2,2);
        level.transform.DOLocalMoveX(-10, 1);
        
        level.transform.Find("shape").GetComponent<Renderer>().material.color = nextColor;

        level.transform.Find("shape").GetComponent<Renderer>().material.DOFade(0.56f, 2f);
       
       
        
        hearts.Add(level);
        
        level = Instantiate(BasicHeart,screen.transform);
        level.transform.localScale = new Vector3(2,2,2);
        level.transform.DOLocalMoveX(10, 1);;
       
        level.transform.Find("shape").GetComponent<Renderer>().material.color = nextColor;

        level.transform.Find("shape").GetComponent<Renderer>().material.DOFade(0.56f, 2f);
        
        
        hearts.Add(level);
        Debug.Log(hearts.Count);

    }

    /// <summary>
    /// Eight hearts follow one closed CatmullRom loop, each starting 1/8 of a lap after the
    /// previous one (0, 0.125 … 0.875 s for a 1 s lap), which spaces them evenly around the loop.
    /// After 1 s, SlowDownTweens cuts all their speeds to a tenth and shows them.
    /// </summary>
    void SetupLevel2()
    {
        GameObject screen = new GameObject();

        Vector3 scaleMult = new Vector3(3, 3, 1);
        // The points lie on a circle of radius 5 around (5, 5), shifted so the first one lands at
        // x = y = 0, then scaled by 3 in x and y. For example, (0, 5, -10) becomes (-1.46, 3.54,
        // -10) and then (-4.38, 10.62, -10).
        waypoints = new Vector3[8] {
            Vector3.Scale(((new Vector3(1.46f, 1.46f, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(0, 5, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(1.46f, 8.54f, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(5, 10, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(8.54f, 8.54f, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(10, 5, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(8.54f, 1.46f, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult),
            Vector3.Scale(((new Vector3(5, 0, -10)) - new Vector3(1.46f, 1.46f, 0)),scaleMult)
        };

       
        hearts = new List<GameObject>();
       
        // The list must exist before the SetupHeart coroutines add to it.
        tweens = new List<Tween>();
       
        int pocet = 8;
        float tweenTime = 1f;
        for (int i = 0; i < pocet; i++)
        {
            float waitingTime = (tweenTime / pocet) * i;
            GameObject heart = Instantiate(BasicHeart, screen.transform);
            heart.transform.localScale = new Vector3(2, 2, 2);
            hearts.Add(heart);
            // Hearts stay hidden during their staggered start, so they are never seen bunched
            // together.
            heart.SetActive(false);
            StartCoroutine(SetupHeart(heart, waitingTime,tweenTime));
        }

        StartCoroutine(SlowDownTweens(tweenTime, 0.1f));
    }


   

    
    /// <summary>
    /// Shared by stage completion and game over; the level object and its hearts are destroyed
    /// together.
    /// </summary>
    public void EndLevel(int levelNo)
    {
        DestroyBullet(currentBullet);
        Destroy(currentLevel);
        totalHits = 0;
    }

    /// <summary>
    /// Because the test is equality, completion fires once, on the hit that matches the heart
    /// count.
    /// </summary>
    public void AddHit()
    {
        totalHits++;
        if (totalHits == totalHearts)
        {
            DoLevelCompleted();
        }
    }

    void DoLevelCompleted()
    {
        EndLevel(currentLevelNo);
        levelDisplay.SetActive(true);
        levelDisplay.GetComponent<TextMeshProUGUI>().SetText("COMPLETED");
        // Stages 2, 4 and 6 go through ShowAd; stages 1, 3 and 5 go straight to NextLevel. Invoke
        // looks the method up by name, so renaming ShowAd or NextLevel breaks this call.
        if (currentLevelNo > 1 && currentLevelNo % 2 == 0)
        {
            Invoke("ShowAd", 1);    
        }
        else
        {
            Invoke("NextLevel", 1);    
        }
        
    }
    /// <summary>
    /// Resets the saved stage to 1 and sets isGameOver, so the next touch starts again from stage
    /// 1.
    /// </summary>
    void DoEndOfAllLevels()
    {
        levelDisplay.SetActive(true);
        levelDisplay.GetComponent<TextMeshProUGUI>().SetText("GAME COMPLETED\nMORE LEVELS SOON");
        currentLevelNo = 0;
        PlayerPrefs.SetInt("levelUnlocked", 1);
        isGameOver = true;
    }
    
    /// <summary>
    /// After stage maxLevels, the game ends instead of loading another stage. Otherwise it
    /// advances, loads, requests an ad and saves the new number, so a restart resumes at the stage
    /// just begun.
    /// </summary>
    void NextLevel()
    {
        Debug.Log("NEXT");

        if (currentLevelNo == maxLevels)
        {
            DoEndOfAllLevels();
            Debug.Log("END OF ALL LEVELS");
            return;
        }
            
        levelReady = false;
        currentLevelNo++;
        LoadLevel(currentLevelNo);
        PrepareAd();
        PlayerPrefs.SetInt("levelUnlocked", currentLevelNo);
    }
    
    void LoadLevel(int levelNo)
    {
        Debug.Log(currentLevelNo);

        SetupLevelGeneric(currentLevelNo);    
        
    }
   
    
    /// <summary>
    /// Called with a 1 s delay, after the latest staggered start at 0.875 s, so every heart's tween
    /// should already be in the list.
    /// </summary>
    IEnumerator SlowDownTweens(float time, float timeScale)
    {
        yield return new WaitForSeconds(time);
        foreach (Tween tween in tweens)
        {
            tween.timeScale = timeScale;
        }

        foreach (GameObject heart in hearts)
        {
            heart.SetActive(true);
            
        }
        
        
        
    }
    
    IEnumerator SetupHeart(GameObject heart, float time,float tweenTime)
    {
        yield return new WaitForSeconds(time);

        // SetOptions(true) closes the path so each lap returns smoothly to the first point, and
        // SetLoops(-1, 0) repeats it endlessly.
        Tween tween = heart.transform
            .DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 0, null).SetOptions(true)
            .SetEase(Ease.Linear).SetLoops(-1, 0);
        tweens.Add(tween);
    }
    
    
    void OnMouseDown()
    {
    }


    // Update is called once per frame
    void Update()
    {

        // Consumes the flag set by HandleOnAdClosed once, so exactly one stage follows each closed
        // ad.
        if (adJustClosed)
        {
            adJustClosed = false;
            ContinueAfterAd();
        }
        
        m_Text.text = "Touch : " + message + "in direction"+direction;
        // Track a single touch as a direction control.
        if (Input.touchCount > 0)
        {
            //Store the first touch detected.
            Touch touch = Input.GetTouch(0);

            // After game over or the end of all stages, a touch in any phase starts a new game and
            // skips the rest of this frame's input.
            if (isGameOver)
            {
                isGameOver = false;
                NewGame();
                
                return;
            }
            // No shot to aim or fire (none yet, or destroyed with the stage or on a hit): the touch
            // is ignored.
            if (currentBullet == null) return;
            
            // Handle finger movements based on touch phase.
            switch (touch.phase)
            {
                // Record initial touch position.
                case TouchPhase.Began:
                    // The bullet jumps to the finger's horizontal world position, keeping its
                    // height and depth, and follows it while the finger moves.
                    startPos = touch.position;
                    message = "Begun ";
                    startTime = Time.time;
                    Vector3 pos = new Vector3(Camera.main.ScreenToWorldPoint(touch.position).x, currentBullet.transform.position.y,currentBullet.transform.position.z);
                    currentBullet.transform.position = pos; 
                    break;
                // Determine direction by comparing the current touch position with the initial one.
                case TouchPhase.Moved:
                    direction = touch.position - startPos;
                    message = "Moving ";
                    
                    pos = new Vector3(Camera.main.ScreenToWorldPoint(touch.position).x, currentBullet.transform.position.y,currentBullet.transform.position.z);
                    currentBullet.transform.position = pos; 
                    break;
                // Report that the touch has ended when it ends.
                case TouchPhase.Ended:
                    message = "Ending ";
                    // A shot needs a quick tap (finger down under 0.2 s) and more than 0.3 s since
                    // the previous shot; longer presses only reposition the bullet.
                    if ((Time.time - startTime < 0.2f) &&   (Time.time - lastBulletTime > 0.3f))
                    {
                        lastBulletTime = Time.time;
                        // Captured so the completion callback destroys the fired bullet even after
                        // currentBullet points to its replacement.
                        var thisBullet = currentBullet;
                        currentBullet.transform.DOLocalMoveY(50, 1.8f).OnComplete(() => { 
                            DestroyBullet(thisBullet);
                        });
                        // The shape child's collider is enabled as the bullet launches.
                        currentBullet.transform.Find("shape").GetComponent<BoxCollider>().enabled = true;
                        if (!isCreatingABullet)
                        {
                            isCreatingABullet = true;
                            // The replacement appears 0.1 s later, at the x position the shot left
                            // from.
                            bulletCoroutine = CreateBulletWithDelay(0.1f,currentBullet.transform.position.x);
                            StartCoroutine(bulletCoroutine);
                        }
                    }
                    break;
            }
        }
    }

    void CreateBullet(float posX)
    {
        Debug.Log("BULLET");
        currentBullet = Instantiate(HeartBullet);
        // Each new bullet sits at y = -35, z = -10, scaled uniformly by bulletScale.
        currentBullet.transform.position = new Vector3(posX, -35, -10);
        currentBullet.transform.localScale = new Vector3(bulletScale, bulletScale, bulletScale);
    }

    /// <summary>
    /// Affects only bullets created afterwards.
    /// </summary>
    public void SetBulletScale(float scale)
    {
        bulletScale = scale;
    }
    
    IEnumerator CreateBulletWithDelay(float time, float posX)
    {
        yield return new WaitForSeconds(time);
        CreateBullet(posX);
        isCreatingABullet = false;
    }

    /// <summary>
    /// Unity's overloaded null check also treats already destroyed objects as null, so a bullet
    /// already removed elsewhere is skipped.
    /// </summary>
    void DestroyBullet(GameObject bullet)
    {
        if (bullet != null)
        {
          
            Destroy(bullet);
        }
    }
}
