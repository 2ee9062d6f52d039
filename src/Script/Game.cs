/*
 * Runs one play session on a UI canvas. It spawns clickable ball objects for the current level,
 * animates them upward, and checks each pair the player clicks against the level's rule through
 * Level.valid. A correct pair bursts both balls, adds points weighted by a combo counter and
 * advances to the next level. A wrong pair resets the combo and flashes an error panel. Update
 * counts a timer slider down per level; when it runs out the board is rebuilt, and in modes 2 and
 * 3 a life is lost until a fail flow offers a paid revive or ends the session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Game : MonoBehaviour 
{
    /// <summary>
    /// Scene objects wired in the Inspector and used without null checks. The code also expects
    /// components on them: timeSlider needs a Slider and an AudioSource, gamePanel and this object
    /// an AudioSource, winGo, loseGo, errorGo and deadGo an AudioSource each, symbolImage an Image
    /// and an Animator, and the text fields a Text.
    /// </summary>
    public GameObject gamePanel;
    public GameObject levelText;
    public GameObject targetText;
    public GameObject scoreText;
    public GameObject timeSlider;
    public GameObject pauseButton;
    public GameObject symbolImage;
    public GameObject pausePanel;
    public GameObject overPanel;
    public GameObject lifePanel;
    public GameObject winGo;
    public GameObject loseGo;
    public GameObject errorGo;
    public GameObject deadGo;

    public GameObject finsorttext;
    public GameObject finleveltext;
    public GameObject finscoretext;

    public GameObject pengBall;
    public GameObject errorPanel;
    public GameObject modeText;

    public GameObject adPanel;
    public GameObject goldText;
    public GameObject noGoldText;

    /// <summary>
    /// One object per life. Its count sets the starting lifeCount, and lives are hidden from the
    /// last element backwards.
    /// </summary>
    public List<GameObject> lifeList;

    /// <summary>
    /// The pair being picked. firstGo is filled by the first click and plays the selection
    /// animation; filling secondGo completes the pair and triggers the check in OnClick.
    /// </summary>
    private GameObject firstGo;
    private GameObject secondGo;
    private Level gameLevel;

    /// <summary>
    /// While gameover is true, Update skips the timer, so it is raised while the board is rebuilt
    /// and once the session has ended.
    /// </summary>
    private bool gameover;
    private bool gamepause;

    /// <summary>
    /// starttime is the Time.time baseline of the current level's timer; gametime is the seconds
    /// elapsed since then, recomputed every frame.
    /// </summary>
    private float starttime;
    private float gametime;

    private int score;
    private int mode;
    /// <summary>
    /// Count of consecutive correct pairs. A wrong pair or a timeout resets it, and it is passed to
    /// ScoreRule.getBallPoint.
    /// </summary>
    private int combo;
    private int maxLevel;
    private int lifeCount;

    /// <summary>
    /// Set by a successful revive so that the next failure skips the revive offer; only Start
    /// clears it.
    /// </summary>
    private bool relive;

    /// <summary>
    /// Balls spawned for the current level; addBallAll moves them to oldGoList before spawning the
    /// next set.
    /// </summary>
    private List<GameObject> goList = new List<GameObject>();

    /// <summary>
    /// Balls from earlier levels still on screen and still clickable; OnClick prunes destroyed or
    /// off-screen entries from it.
    /// </summary>
    private List<GameObject> oldGoList = new List<GameObject>();

    /// <summary>
    /// Only toggles pause, so the same handler can both pause and resume.
    /// </summary>
    public void runLevel()
    {
        pause();
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is reset here because pause sets
    /// it to 0. The level bonus is added and both scores are saved before the Level scene is
    /// reloaded.
    /// </summary>
    public void reloadLevel()
    {
        Time.timeScale = 1f;

        int point = ScoreRule.getLevelPoint(gameLevel.name);
        score = score + point;
        ScoreManaer.saveCurrentScore(mode, gameLevel.type, gameLevel.name, score);
        ScoreManaer.saveHistoryScore();
        SceneManager.LoadScene("Level");
    }

    /// <summary>
    /// Same scoring and save as reloadLevel, but it returns to the Start scene.
    /// </summary>
    public void exitLevel()
    {
        Time.timeScale = 1f;

        int point = ScoreRule.getLevelPoint(gameLevel.name);
        score = score + point;
        ScoreManaer.saveCurrentScore(mode, gameLevel.type, gameLevel.name, score);
        ScoreManaer.saveHistoryScore();
        SceneManager.LoadScene("Start");
    }

    /// <summary>
    /// Leaves without saving, because gameRealFail has already added the bonus and saved by the
    /// time the over panel is shown.
    /// </summary>
    public void overReloadLevel()
    {
        SceneManager.LoadScene("Level");
    }

    public void overExitLevel()
    {
        SceneManager.LoadScene("Start");
    }

    /// <summary>
    /// Flips the pause state. Pausing stops the background music, freezes scaled time (which also
    /// halts the timer and the legacy ball animations) and shows the pause panel; the second call
    /// undoes each step.
    /// </summary>
    public void pause()
    {
        gamepause = !gamepause;
        if(gamepause)
        {
            AudioSource audioMusic = this.gameObject.GetComponent<AudioSource>();
            audioMusic.Pause();
            Time.timeScale = 0;
            pausePanel.SetActive(true);
        }
        else
        {
            AudioSource audioMusic = this.gameObject.GetComponent<AudioSource>();
            audioMusic.Play();
            Time.timeScale = 1;
            pausePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one ball as a three-level UI hierarchy: a transparent clickable root with physics, a
    /// "ballimage" child with the artwork, and under that a line sprite and a "balltext" label
    /// holding ball.number. OnClick looks up the children by these exact names.
    /// </summary>
    private GameObject createObjectBall(Ball ball)
    {
        //Ball Name
        string goName = "ballt"+ball.type+"_"+ball.name;
        //RectTransform
        GameObject go = new GameObject(goName, typeof(Image));

        // Dynamic body with no gravity and frozen rotation, so collisions can push balls sideways
        // without tipping the artwork; vertical motion comes from the animation clips.
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Dynamic;
        body.simulated = true;
        body.angularDrag = 0.05f;
        body.gravityScale = 0.0f;
        body.constraints = RigidbodyConstraints2D.FreezeRotation;


        // Radius and offset are in the object's local units, so the effective size scales with
        // rect.localScale set below.
        CircleCollider2D cc = go.AddComponent<CircleCollider2D>();
        cc.radius = 115;
        cc.offset= new Vector2(0,10);
        //IMage BG
        Image imageGo = go.GetComponent<Image>();
        // The root sprite is loaded but fully transparent, while raycastTarget stays on, so the
        // whole root rect receives clicks and only the child artwork is visible.
        Sprite sprite = Resources.Load<Sprite>(ball.bgName);
        imageGo.sprite = sprite;
        imageGo.raycastTarget = true;
        imageGo.color = new Color(1,1,1,0);

        RectTransform rect = go.GetComponent<RectTransform>();
        // Parenting comes first so the local position, scale and anchors below are relative to
        // gamePanel.
        rect.SetParent(gamePanel.GetComponent<Transform>());
        rect.localPosition = Vector3.zero;
        rect.localScale = ball.scale;
        //anchorMin anchorMax
        rect.anchorMax = new Vector2(0.5f, 0.5f);
        rect.anchorMin = new Vector2(0.5f, 0.5f);
        rect.pivot= new Vector2(0.5f, 0.5f);
        rect.anchoredPosition= ball.position;
        rect.sizeDelta = ball.bgNameSize;


        //IMage Pic
        go.AddComponent<Button>();
        Button button = go.GetComponent<Button>();
        // The lambda captures this ball's own object, so OnClick receives the exact ball that was
        // pressed.
        button.onClick.AddListener(() => OnClick(go));

        // Child name "ballimage" is what OnClick and the selection animation look up; the picture
        // does not take raycasts, so clicks reach the root.
        GameObject goPic = new GameObject("ballimage", typeof(Image));
        Image imagePic = goPic.GetComponent<Image>();

        Sprite spritePic = Resources.Load<Sprite>(ball.picName);
        imagePic.sprite = spritePic;
        imagePic.raycastTarget = false;

        RectTransform rectPicGo = goPic.GetComponent<RectTransform>();
        rectPicGo.SetParent(go.GetComponent<Transform>());
        rectPicGo.localPosition = Vector3.zero;
        rectPicGo.localScale = new Vector3(1, 1, 1);
        rectPicGo.anchorMax = new Vector2(0.5f, 0.5f);
        rectPicGo.anchorMin = new Vector2(0.5f, 0.5f);
        rectPicGo.pivot = new Vector2(0.5f, 0.5f);
        rectPicGo.anchoredPosition = Vector2.zero;
        rectPicGo.sizeDelta = ball.picNameSize;


        //选中动画
        addAnimationClick(goPic, false);

        // The line hangs below the picture: it is anchored at the parent's bottom centre with its
        // pivot at its own top edge, and the y of 20 lifts that top edge 20 units above the
        // bottom.
        GameObject goPicLine = new GameObject("ballimageline", typeof(Image));
        Image imagePicLine = goPicLine.GetComponent<Image>();
        Sprite spritePicLine = Resources.Load<Sprite>(ball.lineName);
        imagePicLine.sprite = spritePicLine;
        imagePicLine.raycastTarget = false;
        RectTransform rectPicLine = imagePicLine.GetComponent<RectTransform>();
        rectPicLine.SetParent(rectPicGo.GetComponent<Transform>());
        rectPicLine.localPosition = Vector3.zero;
        rectPicLine.localScale = new Vector3(1, 1, 1);
        rectPicLine.anchorMax = new Vector2(0.5f, 0);
        rectPicLine.anchorMin = new Vector2(0.5f, 0);
        rectPicLine.pivot= new Vector2(0.5f, 1);
        rectPicLine.anchoredPosition = new Vector2(0, 20);
        rectPicLine.sizeDelta = ball.lineNameSize;

        // The label shows ball.number, and OnClick reads it back with int.Parse, so the text must
        // stay a plain integer.
        GameObject goPicText = new GameObject("balltext", typeof(Text));
        Text textPic = goPicText.GetComponent<Text>();
        textPic.text = ball.number + "";
        textPic.alignment = TextAnchor.MiddleCenter;
        Font font = Resources.Load<Font>("Fonts/pangwa");
        textPic.font = font;
        textPic.fontSize = 80;
        imagePic.raycastTarget = false;

        ContentSizeFitter sizefitter = goPicText.AddComponent<ContentSizeFitter>();
        sizefitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        sizefitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

        RectTransform rectTextGo = goPicText.GetComponent<RectTransform>();
        rectTextGo.SetParent(rectPicGo.GetComponent<Transform>());
        rectTextGo.localPosition = Vector3.zero;
        rectTextGo.localScale = new Vector3(1, 1, 1);
        //anchorMin anchorMax
        rectTextGo.anchorMax = new Vector2(0.5f, 0.5f);
        rectTextGo.anchorMin = new Vector2(0.5f, 0.5f);
        rectTextGo.pivot = new Vector2(0.5f, 0.5f);
        rectTextGo.anchoredPosition = Vector2.zero;

        rectTextGo.sizeDelta = new Vector2(180, 100);//文字

        return go;
    }

    /// <summary>
    /// Spawns the next level's balls and moves the current ones to oldGoList so they stay tracked.
    /// The lastY variant shifts new balls down when the lowest surviving ball is low, keeping them
    /// clear of it.
    /// </summary>
    private void addBallAll(Level level, float lastY)
    {
        //清除面板数据
        if (goList.Count > 0)
        {
            oldGoList.AddRange(goList);
        }
        goList.Clear();

        List<Ball> ballist = BallManager.createBall(level);
        for (int i = 0; i < ballist.Count; i++)
        {
            Ball ball = ballist[i];
            // Thresholds are checked from the lowest up. For example, lastY -550 fails the -600
            // test and passes -500, so every new ball starts 200 units lower; lastY -300 leaves
            // positions unchanged.
            if (lastY < -600)
            {
                ball.position = new Vector2(ball.position.x, ball.position.y - 300);
            }
            else if (lastY < -500)
            {
                ball.position = new Vector2(ball.position.x, ball.position.y - 200);
            }
            else if (lastY < -400)
            {
                ball.position = new Vector2(ball.position.x, ball.position.y - 100);
            }
             GameObject go= createObjectBall(ball);
            addAnimation(go,0);
            goList.Add(go);
        }
    }

    /// <summary>
    /// Same as the shifting overload without any offset; used by Start, frontLevel and gameRelive.
    /// </summary>
    private void addBallAll(Level level)
    {
        //清除面板数据
        if (goList.Count > 0)
        {
            oldGoList.AddRange(goList);
        }
        goList.Clear();

        List<Ball> ballist = BallManager.createBall(level);
        for (int i = 0; i < ballist.Count; i++)
        {
            Ball ball = ballist[i];

            GameObject go = createObjectBall(ball);
            addAnimation(go, 0);
            goList.Add(go);
        }
    }

    /// <summary>
    /// Drops the ball from the selection slots and from both lists before destroying it, so no
    /// later click or scan touches a destroyed object.
    /// </summary>
    public void removeBall(GameObject go)
    {
        if (go == firstGo)
        {
            firstGo = null;
        }
        else if (go == secondGo)
        {
            secondGo = null;
        }

        goList.Remove(go);
        oldGoList.Remove(go);
       
        if (go != null)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Builds the upward motion as two queued legacy clips: the first runs from the start y to -300
    /// at gameBall.speed, the second loops from -300 to 700 at gameBall.lowSpeed and carries the
    /// OnRun and OnComplete events.
    /// </summary>
    private void addAnimationMore(GameObject go, int wait)
    {
        GameBall gameBall = go.AddComponent<GameBall>();
        gameBall.game = this;
        Animation animation = go.AddComponent<Animation>();
        RectTransform rect = go.GetComponent<RectTransform>();
        float startY = rect.anchoredPosition.y;

        AnimationClip clip = new AnimationClip();
        // Time is distance over speed: a ball starting at -800 travels 500 units, so with a speed
        // of 100 it reaches -300 after 5 seconds.
        float time = (-300 - startY) / gameBall.speed;
        AnimationCurve curve = new AnimationCurve();
        curve.AddKey(new Keyframe(0, startY));
        curve.AddKey(new Keyframe(time, -300));
        // Runtime SetCurve only works on legacy clips, which the Animation component requires.
        clip.legacy = true;
        clip.wrapMode = WrapMode.Loop;
        clip.SetCurve("", typeof(RectTransform), "m_AnchoredPosition.y", curve);
        animation.AddClip(clip, "ballrun1");

        AnimationClip clip1 = new AnimationClip();
        float time1 = (700 + 300) / gameBall.lowSpeed;
        AnimationCurve curve1 = new AnimationCurve();
        curve1.AddKey(new Keyframe(0, -300));
        curve1.AddKey(new Keyframe(time1, 700));
        clip1.legacy = true;
        clip1.wrapMode = WrapMode.Loop;
        clip1.SetCurve("", typeof(RectTransform), "m_AnchoredPosition.y", curve1);
        AnimationEvent runEvent = new AnimationEvent();
        runEvent.time = wait;
        runEvent.functionName = "OnRun";
        clip1.AddEvent(runEvent);

        AnimationEvent endEvent = new AnimationEvent();
        endEvent.time = clip1.length;
        endEvent.functionName = "OnComplete";
        clip1.AddEvent(endEvent);
        animation.AddClip(clip1, "ballrun2");

        animation.PlayQueued("ballrun1");
        animation.PlayQueued("ballrun2");
    }

    /// <summary>
    /// Builds one looping legacy clip for a ball: start y to -300 at speed, then -300 to 300 and
    /// 300 to 700 at lowSpeed. It fires OnRun at `wait` seconds and OnComplete at the clip's end.
    /// Unity delivers these events to scripts on the same object, such as the GameBall added here.
    /// </summary>
    private void addAnimation(GameObject go,int wait)
    {

        GameBall gameBall = go.AddComponent<GameBall>();
        gameBall.game = this;
        Animation animation = go.AddComponent<Animation>();

        AnimationClip clip = new AnimationClip();
        RectTransform rect = go.GetComponent<RectTransform>();
        float startY = rect.anchoredPosition.y;
        float time = (-300 - startY) / gameBall.speed;

        // Both slow stretches use lowSpeed: 600 units to reach 300, then 400 more to reach 700.
        // With lowSpeed 50, that is 12 s and 8 s after the fast stretch.
        float time1 = (300 + 300) / gameBall.lowSpeed;
        float time3 = 400 / gameBall.lowSpeed;

        AnimationCurve curve = new AnimationCurve();
        Keyframe key=new Keyframe(0, startY);
        // Every key gets the same in and out slope of 45 units per second, which smooths the joins
        // between the fast and slow stretches.
        key.inTangent = 45;
        key.outTangent = 45;

        Keyframe key2 = new Keyframe(time, -300);
        key2.inTangent = 45;
        key2.outTangent = 45;

        Keyframe key3 = new Keyframe(time + time1, 300);
        key3.inTangent = 45;
        key3.outTangent = 45;

        Keyframe key4 = new Keyframe(time + time1 + time3, 700);
        key4.inTangent = 45;
        key4.outTangent = 45;

        curve.AddKey(key);
        curve.AddKey(key2);
        curve.AddKey(key3);
        curve.AddKey(key4);

        clip.legacy = true;
        // With Loop the ball jumps back to its start y after reaching 700 and repeats, firing both
        // events again each cycle.
        clip.wrapMode = WrapMode.Loop;

        clip.SetCurve("", typeof(RectTransform), "m_AnchoredPosition.y", curve);

        AnimationEvent runEvent = new AnimationEvent();
        runEvent.time = wait;
        runEvent.functionName = "OnRun";
        clip.AddEvent(runEvent);

        AnimationEvent endEvent = new AnimationEvent();
        // clip.length is read after the curve is set, so the end event lands on the last key.
        endEvent.time = clip.length;
        endEvent.functionName = "OnComplete";
        clip.AddEvent(endEvent);
        animation.AddClip(clip, "ballrun");
        animation.Play("ballrun");

        // The scale Animator goes on the root; the child "ballimage" gets its own Animator for
        // selection, so the two controllers do not conflict.
        addAnimationScale(go);
    }

    /// <summary>
    /// Shows a level's name, target and full timer, picks the operator symbol for level.type and
    /// shows the life or mode panel for the current mode. A positive type plays the symbol
    /// animation; callers pass 0 when the type has not changed.
    /// </summary>
    private void setLevelInfo(Level level,int type)
    {
        Text level_text = levelText.GetComponent<Text>();
        level_text.text = "关卡 " + level.name+"";
        Text target_text = targetText.GetComponent<Text>();
        target_text.text = level.result+"";

        Slider sliderTime = timeSlider.GetComponent<Slider>();
        sliderTime.maxValue = level.time;
        sliderTime.value = level.time;

        Image imageSymbol = symbolImage.GetComponent<Image>();
        string path = string.Empty;
        // Types 1 to 4 each map to one symbol sprite; any other type leaves path empty.
        if(level.type==1)
        {
            path = "Pictures/symbol1";
        }
        else if(level.type == 2)
        {
            path = "Pictures/symbol2";
        }
        else if(level.type == 3)
        {
            path = "Pictures/symbol3";
        }
        else if(level.type == 4)
        {
            path = "Pictures/symbol4";
        }
        Sprite spriteSymbol = Resources.Load<Sprite>(path);
        imageSymbol.sprite = spriteSymbol;
        // Modes 2 and 3 show the lives row; any other mode shows the mode label and hides the
        // lives.
        if (mode == 2 || mode==3)//B_Mode&C_Mode life
        {
            lifePanel.SetActive(true);
        }
        else//A_Mode level
        {
            modeText.SetActive(true);
            lifePanel.SetActive(false);
        }

        if(type>0)
        {
            Animator animator = symbolImage.GetComponent<Animator>();
            animator.SetTrigger("symbol");
        }
    }


    // Use this for initialization
    void Start () 
	{
        // Reads the chosen mode and type from PlayerPrefs. A missing mode means mode 3 with type
        // 1, and a missing type with a set mode means type 1. Both stored strings must parse as
        // integers or int.Parse throws.
        relive = false;
        starttime = Time.time;
        ScoreManaer.saveHistoryScore();
        string modeTemp = PlayerPrefs.GetString("mode");
        string typeTemp = PlayerPrefs.GetString("type");
        if (modeTemp==null || modeTemp.Length==0)
        {
            mode = 3;
            typeTemp = "1";
        }
        else if(typeTemp==null || typeTemp.Length==0)
        {
            mode = int.Parse(modeTemp);
            typeTemp = "1";
        }
        else
        {
            mode = int.Parse(modeTemp);
        }
        // Every session starts at world 1, section 1; only the type and mode come from the stored
        // settings.
        int world = 1;
        int section = 1;
        int type = int.Parse(typeTemp);
        // Starts with one life per entry in lifeList, all of them visible.
        lifeCount = lifeList.Count;
        gameLevel = LevelManager.getLevel(world,section,type,mode);

        addBallAll(gameLevel);
        setLevelInfo(gameLevel,type);
    }
    //下一关
    private void nextLevel(float lastY)
    {
        // Passes a non-zero type to setLevelInfo only when the symbol changes, so the symbol
        // animation plays only on a type switch.
        int lastType = gameLevel.type;
        
        gameLevel = LevelManager.getNext(gameLevel,mode);
        addBallAll(gameLevel, lastY);
        int type = 0;
        if (gameLevel.type != lastType)
        {
            type = gameLevel.type;
        }
        setLevelInfo(gameLevel, type);
    }

    /// <summary>
    /// Adds the selection Animator lazily, once per ball picture, then fires the select or release
    /// trigger.
    /// </summary>
    private void addAnimationClick(GameObject go,bool selected)
    {
        Animator animator = go.GetComponent<Animator>();
        if (animator == null)
        {
            animator = go.AddComponent<Animator>();
            RuntimeAnimatorController rac = Resources.Load<RuntimeAnimatorController>("Animations/ballselect");
            animator.runtimeAnimatorController = rac;
        }
        if(selected)
        {
            animator.SetTrigger("ballselect");
        }
        else
        {
            animator.SetTrigger("ballfree");
        }
    }

    private void addAnimationScale(GameObject go)
    {
        Animator animator = go.AddComponent<Animator>();
        RuntimeAnimatorController rac = Resources.Load<RuntimeAnimatorController>("Animations/ball");
        animator.runtimeAnimatorController = rac;
    }

    /// <summary>
    /// The controller path is built from the ball's object name ("ballt" + type + "_" + name), so
    /// each ball kind needs a matching "…peng" controller under Animations/BallPeng. The burst
    /// object is renamed to match.
    /// </summary>
    private void addAnimationPeng(GameObject go,string name)
    {
        Animator animator = go.AddComponent<Animator>();
        string path = "Animations/BallPeng/" + name + "peng";
        Debug.Log("path:"+ path);
        go.name = name + "peng";
        RuntimeAnimatorController rac = Resources.Load<RuntimeAnimatorController>(path);
        animator.runtimeAnimatorController = rac;
    }

    void OnClick(GameObject go)
    {
        ///取消
        if (firstGo == go)
        {
            // Clicking a ball that is already selected releases it and ends the click there,
            // without a pair check.
            GameObject goImageBall = firstGo.transform.Find("ballimage").gameObject;
            addAnimationClick(goImageBall,false);
            firstGo = null;
            return;
        }
        else if (secondGo == go)
        {
            GameObject goImageBall = secondGo.transform.Find("ballimage").gameObject;
            addAnimationClick(goImageBall, false);
            secondGo = null;
            return;
        }

        // The click fills the first empty slot that the other slot does not already hold. Only
        // firstGo shows the selection animation, since filling secondGo leads straight to the
        // check below.
        if (firstGo == null && secondGo != go)
        {
            firstGo = go;
            GameObject goImageBall = firstGo.transform.Find("ballimage").gameObject;
            addAnimationClick(goImageBall,true);
        }
        else if (secondGo == null && firstGo != go)
        {
            secondGo = go;
        }

        if (firstGo != null && secondGo != null)
        {
            GameObject goText = firstGo.transform.Find("ballimage/balltext").gameObject;
            Text textGo = goText.GetComponent<Text>();

            GameObject goText2 = secondGo.transform.Find("ballimage/balltext").gameObject;
            Text textGo2 = goText2.GetComponent<Text>();

            // The numbers come from each ball's label text, not from the Ball data.
            int num1 = int.Parse(textGo.text);
            int num2 = int.Parse(textGo2.text);

            //判断是否相加为目标值
            bool valid = gameLevel.valid(num1,num2);
            // A correct pair bursts both balls, prunes balls that have fallen to -700 or below,
            // scores the match and advances the level. A wrong pair resets the combo and releases
            // both balls.
            if (valid)
            {
                // Stops the low-time warning, since a new level timer starts below.
                AudioSource audioSourceTime = timeSlider.GetComponent<AudioSource>();
                if(audioSourceTime.isPlaying)
                {
                    audioSourceTime.Stop();
                }

                int count = goList.Count;

                // Destroy takes effect at the end of the frame, so goList[i] stays readable for
                // the rest of the loop. Balls that survive are appended to oldGoList so the next
                // scan covers them too.
                for (int i = 0; i < count; i++)
                {
                    Vector2 pos = goList[i].GetComponent<RectTransform>().anchoredPosition;

                    if (goList[i] == firstGo || goList[i] == secondGo)
                    {
                        GameObject pengGo = new GameObject();
                        pengGo.AddComponent<Peng>();
                        pengGo.AddComponent<SpriteRenderer>();
                        //修改位置
                        Transform pengTran = pengGo.GetComponent<Transform>();
                        pengTran.SetParent(gamePanel.GetComponent<RectTransform>());
                        Transform goTran = goList[i].GetComponent<Transform>();
                        // The burst sprite scales with the ball: a ball with localScale.x 0.8 gets
                        // a burst scale of 80. The z of -10 draws it in front.
                        pengTran.localScale = new Vector3(100, 100, 1) * goTran.localScale.x;
                        pengTran.localPosition = new Vector3(pos.x, pos.y, -10);
                        addAnimationPeng(pengGo, goList[i].name);

                        //销毁对象
                        Destroy(goList[i]);
                    }
                    else if (pos.y <= -700)
                    {
                        Destroy(goList[i]);

                    }
                    else
                    {
                        oldGoList.Add(goList[i]);
                    }
                }

                //表层泡泡
                List<GameObject> tempGolist = new List<GameObject>();
                // backY ends as the lowest y among surviving balls, or 0 if none is below 0.
                // Survivors at -450 and 120 give -450, which nextLevel passes to addBallAll to
                // shift the new balls 100 units down.
                float backY=0;
                // Destroyed entries are collected in tempGolist and removed after the loop,
                // because removing inside an index loop would skip the next element.
                for (int i=0;i<oldGoList.Count;i++)
                {
                    Vector2 posOld = oldGoList[i].GetComponent<RectTransform>().anchoredPosition;

                    if (oldGoList[i] == firstGo || oldGoList[i] == secondGo)
                    {
                        GameObject pengGo = new GameObject();
                        pengGo.AddComponent<Peng>();
                        pengGo.AddComponent<SpriteRenderer>();
                        //修改位置
                        Transform pengTran = pengGo.GetComponent<Transform>();
                        pengTran.SetParent(gamePanel.GetComponent<RectTransform>());
                        Transform goTran = oldGoList[i].GetComponent<Transform>();
                        pengTran.localScale = new Vector3(100, 100, 1) * goTran.localScale.x;
                        pengTran.localPosition = new Vector3(posOld.x, posOld.y, -10);
                        addAnimationPeng(pengGo, oldGoList[i].name);
                        //销毁对象
                        Destroy(oldGoList[i]);
                        tempGolist.Add(oldGoList[i]);
                    }
                    else if (posOld.y <= -700)
                    {
                        Destroy(oldGoList[i]);
                        tempGolist.Add(oldGoList[i]);
                    }
                    else
                    {
                        if(posOld.y<backY)
                        {
                            backY = posOld.y;
                        }
                    }
                }

                for (int j=0;j<tempGolist.Count;j++)
                {
                    oldGoList.Remove(tempGolist[j]);
                }

                //清除选中状态
                firstGo = null;
                secondGo = null;
                //清除泡泡
                goList.Clear();

                // Plays the success sound and extends the combo before scoring, so the first
                // correct pair scores with combo 1.
                AudioSource audioRight = gamePanel.GetComponent<AudioSource>();
                audioRight.Play();
                combo++;

                // The seconds left on the timer, truncated: a 30-second level answered after 12.4
                // s gives 17.
                int costTime = (int)(gameLevel.time - gametime);
                int point = ScoreRule.getBallPoint(combo, costTime);
                score = score + point;
                ScoreManaer.saveCurrentScore(mode, gameLevel.type, gameLevel.name, score);
                Text textScore = scoreText.GetComponent<Text>();
                string scoreString = score + "";
                // Pads the score to nine digits and caps longer values: 1234 shows as "000001234",
                // and any ten-digit score shows as "999999999".
                if(scoreString.Length>9)
                {
                    textScore.text = "999999999";
                }
                else if(scoreString.Length == 9)
                {
                    textScore.text = scoreString;
                }
                else
                {
                    int distance = 9 - scoreString.Length;
                    for(int i=0;i<distance;i++)
                    {
                        scoreString = "0" + scoreString;
                    }
                    textScore.text = scoreString;
                }
                
                // Restarts the timer baseline before nextLevel resets the slider to the new
                // level's time.
                starttime = Time.time;
                Level lastLevel = gameLevel;
               
                nextLevel(backY);
                // The win sound plays only when the level name changes.
                if (gameLevel.name != lastLevel.name)
                {
                    AudioSource audioWin = winGo.GetComponent<AudioSource>();
                    audioWin.Play();
                }
            }
            else
            {
                // A wrong pair resets the combo, plays the error sound and shows the error panel,
                // which clearError hides after 0.5 s of scaled time.
                combo = 0;
                AudioSource audioError=errorGo.GetComponent<AudioSource>();
                audioError.Play();

                errorPanel.SetActive(true);
                Invoke("clearError", 0.5f);

                GameObject goImageBall = firstGo.transform.Find("ballimage").gameObject;
                addAnimationClick(goImageBall,false);
                GameObject goImageBall2 = secondGo.transform.Find("ballimage").gameObject;
                addAnimationClick(goImageBall2, false);

                //清除选中状态
                firstGo = null;
                secondGo = null;
            }
        }
    }
 
    private void clearError()
    {
        // Invoked by name from OnClick, so renaming it would break that Invoke.
        errorPanel.SetActive(false);

    }

    private void frontLevel()
    {
        // Clears the whole board and rebuilds it after a timeout, with gameover raised so Update
        // does not run the timer meanwhile. Modes 1 and 2 step back through LevelManager.getFront;
        // mode 3 replays the same level.
        gameover = true;
        //清除面板数据
        for (int i = 0; i < goList.Count; i++)
        {
            Destroy(goList[i]);
        }
        for (int i = 0; i < oldGoList.Count; i++)
        {
            Destroy(oldGoList[i]);
        }

        //清除泡泡
        goList.Clear();
        oldGoList.Clear();
        int lastType = gameLevel.type;

        if (mode == 1 || mode == 2)
        {
            gameLevel = LevelManager.getFront(gameLevel, mode);
        }

        addBallAll(gameLevel);
        int type = 0;
        if (gameLevel.type != lastType)
        {
            type = gameLevel.type;
        }
        setLevelInfo(gameLevel, type);
        gameover = false;
    }

    private void gameRealFail()
    {
        // Ends the session: shows the over panel, plays the lose sound, stops the music, and saves
        // the final score. The level bonus is added only when something was already scored, and
        // the value returned by saveHistoryScore is shown in finsorttext.
        gameover = true;
        overPanel.SetActive(true);
        AudioSource audioLose = loseGo.GetComponent<AudioSource>();
        audioLose.Play();
        AudioSource audioMusic = this.gameObject.GetComponent<AudioSource>();
        audioMusic.Stop();

        if (score>0)
        {
            int point = ScoreRule.getLevelPoint(gameLevel.name);
            score = score + point;
        }

        ScoreManaer.saveCurrentScore(mode, gameLevel.type, gameLevel.name,score);
        int historyScore= ScoreManaer.saveHistoryScore();
        Text scoreSortText = finsorttext.GetComponent<Text>();
        scoreSortText.text = historyScore + "";

        Text scoreLevelText = finleveltext.GetComponent<Text>();
        scoreLevelText.text = gameLevel.name + "";
        Text finScoreText = finscoretext.GetComponent<Text>();
        finScoreText.text = score + "";

        Text textScore = scoreText.GetComponent<Text>();
        textScore.text = score + "";
    }

    //游戏失败
    private void gameFail()
    {
        // Offers the revive panel once per session when GameToSDK.showAd is set. Otherwise, or
        // after a revive has already been used, it ends the session directly.
        if (GameToSDK.showAd && !relive)
        {
            gameover = true;
            AudioSource audioMusic = this.gameObject.GetComponent<AudioSource>();
            audioMusic.Stop();

            Text text = goldText.GetComponent<Text>();
            text.text = "复活需要50彩虹糖，您的彩虹糖余额为：" + GoldManager.gold();

            adPanel.SetActive(true);
        }
        else
        {
            gameRealFail();
        }
    }
    /// <summary>
    /// Time of the last video request; the 3-second gap stops repeated taps from requesting several
    /// videos.
    /// </summary>
    float videoTime = 0;//两个按钮不能同时点击问题
    public void gameReliveAd()
    {
        if(Time.time - videoTime>=3)
        {
            videoTime = Time.time;
            GameToSDK.getInstance().showVideo();
        }
      
    }

    public void addGold()
    {
        // The reward count is kept per day under a key like "yyyyMMdd", so the GoldManager.maxAd
        // limit applies per calendar day. Once the limit is reached, further calls change nothing.
        string time = DateTime.Now.ToString("yyyyMMdd");
        int count = PlayerPrefs.GetInt(time);
        if (count < GoldManager.maxAd)
        {
            count++;
            PlayerPrefs.SetInt(time, count);
            GoldManager.addGold(GoldManager.goldAd);
            Text text = goldText.GetComponent<Text>();
            text.text = "复活需要50彩虹糖，您的彩虹糖余额为：" + GoldManager.gold();
        }
    }

    public void noGold()
    {
        // Invoked by name one second after gameRelive shows the not-enough-gold message.
        noGoldText.SetActive(false);
    }
    //复活
    public void gameRelive()
    {
        // Spends GoldManager.life gold to restore every life, restart the timer and the music, and
        // respawn the current level. addBallAll first moves the balls now in goList to oldGoList.
        // Setting relive ensures the next failure skips the offer.
        if (GoldManager.gold() >= GoldManager.life)
        {
            GoldManager.costGold(GoldManager.life);
            adPanel.SetActive(false);
            overPanel.SetActive(false);
            AudioSource audioMusic = this.gameObject.GetComponent<AudioSource>();
            audioMusic.Play();
            for (int i=0;i< lifeList.Count;i++)
            {
                GameObject go = lifeList[i];
                go.SetActive(true);
            }
            lifeCount = lifeList.Count;
            starttime = Time.time;

            relive = true;
            addBallAll(gameLevel);
            gameover = false;
        }
        else
        {
            noGoldText.SetActive(true);
            Invoke("noGold", 1);
        }
    }
    //取消复活
    public void gameReliveCancel()
    {
        // Declining the revive hides the offer and runs the normal end of session.
        adPanel.SetActive(false);
        gameRealFail();
    }

    private void Update () 
	{
        // Each frame while playing, updates the slider from the elapsed time, starts the warning
        // sound in the last quarter and handles the timeout.
        if (!gameover)
        {
            gametime = Time.time - starttime;
            Slider sliderTime=timeSlider.GetComponent<Slider>();
            AudioSource audioSourceTime = timeSlider.GetComponent<AudioSource>();
            float timeLeft = sliderTime.maxValue - gametime;
            sliderTime.value = timeLeft;
            //播放警告
            if (timeLeft <= (sliderTime.maxValue / 4) && !audioSourceTime.isPlaying)
            {
                // With a 60-second level the warning starts at 15 seconds left and is not
                // restarted while it is still playing.
                audioSourceTime.Play();
            }
            //时间到了
            if (timeLeft <= 0)
            {
                // A timeout breaks the combo, stops the warning and restarts the timer baseline
                // before the board is rebuilt.
                combo = 0;
                //关闭警告
                if (audioSourceTime.isPlaying)
                {
                    audioSourceTime.Stop();
                }
                starttime = Time.time;
                //进入A_MODE
                if (mode == 1)
                {
                    // Mode 1 has no lives: a timeout only plays the dead sound and steps back a
                    // level.
                    AudioSource audioSourceDead = deadGo.GetComponent<AudioSource>();
                    audioSourceDead.Play();
                    frontLevel();
                }
                //进入B_MODE
                else if (mode == 2 || mode == 3)
                {
                    // The board is rebuilt before a life is taken. The lifeCount > 0 check keeps
                    // the count from going negative; with three lives, entries 2, 1 and 0 are
                    // hidden in turn.
                    frontLevel();
                    if (lifeCount > 0)
                    {
                        AudioSource audioSourceDead = deadGo.GetComponent<AudioSource>();
                        audioSourceDead.Play();
                        GameObject go = lifeList[lifeCount - 1];
                        go.SetActive(false);
                        lifeCount--;
                    }
                    //游戏失败
                    if(lifeCount == 0)
                    {
                        // Reaching zero lives starts the fail flow. gameFail raises gameover, so
                        // Update does nothing more until a revive clears it.
                        gameFail();
                    }
                }
            }
        }
	}

}
