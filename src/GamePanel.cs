/*
 * Runs the in-game HUD: the pause and medikit buttons, hit and head-shot flashes, the kill, timer
 * and team counters, bomb and rescue progress, and a pulsing health frame. GameMgr drives it from
 * outside. The Init methods choose which counter block is visible for the mode, and the Update
 * methods refresh it. OnHit and ShowHeadShoot both tint imgHit through coroutines. HPBar starts a
 * single scaling coroutine, guarded by the engine flag, that runs until startChange is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// 游戏前端
/// </summary>
public class GamePanel : PanelBase<GamePanel>
{
    /// <summary>
    /// 受击方位
    /// </summary>
    public GameObject HitDir;
    public Button btnPause;//暂停按钮
    public Button btnMedikit;//医药箱按钮
    public Image imgKilled;//杀敌狗牌
    public Image imgTime;//计时狗牌
    public Image imgHp;//血量
    public Image imgHit;//受击图
    public Image imgHeadShoot;//爆头
    public Image imgTeamKilledInfo;//杀敌信息
    public Image imgBombProgress;//拆弹进度
    public Image imgTeamProgress;//救援进度
    public Text txtTime;//计时
    public Text txtKilled;//杀敌数
    public Text txtMedikit;//药箱数
    public Text txtBombProgress;//拆弹进度显示
    public Text txtTeamProgress;//救援进度显示
    public Text txtTeamTargetNum;//团队目标
    public Text txtTeam1Killed;//阵营1杀人数
    public Text txtTeam2Killed;//阵营2杀人数
    /// <summary>
    /// 爆头减血时间
    /// </summary>
    float showHeadtime;
    /// <summary>
    /// Shared with HPBarChange as the 0–1 progress of the current swing; the coroutine does not
    /// reset it when it ends, so a later run resumes from the stored value.
    /// </summary>
    private float time;//用于体力低时的状态 动态大小
    /// <summary>
    /// 开启改变
    /// </summary>
    public bool startChange;
    /// <summary>
    /// 引擎开启
    /// </summary>
    private bool engine;
    /// <summary>
    /// 较大
    /// </summary>
    private Vector3 tempBig = Vector3.one * 1.02f;
    /// <summary>
    /// 较小
    /// </summary>
    private Vector3 tempSmall = Vector3.one * 0.95f;
    /// <summary>
    /// 目标值
    /// </summary>
    private Vector3 target = Vector3.one * 1.02f;
    /// <summary>
    /// 当前值
    /// </summary>
    private Vector3 current = Vector3.one * 0.95f;
    public override void Awake()
    {
        base.Awake();
        btnPause.onClick.AddListener(OnBtnPauseClick);
        btnMedikit.onClick.AddListener(OnBtnMedikitClick);
    }

    /// <summary>
    /// GameMgr.GamePause runs at once. Invoke counts scaled time, which is still running at this
    /// point, so ShowPause fires after 0.2 seconds and only then sets timeScale to 0.
    /// </summary>
    private void OnBtnPauseClick()
    {
        GameMgr.Instance.GamePause();

        //延迟暂停  主要是等音乐播放
        Invoke("ShowPause", 0.2f);
    }

    /// <summary>
    /// 暂停面板
    /// </summary>
    void ShowPause()
    {
        //暂停游戏
        Time.timeScale = 0;
        //打开提示是否退出
        PausePanel.Instance.Show();
    }
    private void OnBtnMedikitClick()
    {
        GameMgr.Instance.PlayerUseMedikit();
    }
    /// <summary>
    /// 受击，左右上下
    /// </summary>
    /// <param name="dir"></param>
    public void Hit(Vector3 dir)
    {
        //相对摄像头的方向
        dir = GameMgr.Instance.playerCol.transform.rotation * dir;
        // dir is rotated by the player's rotation and flattened to its x and z parts. HitDir's up
        // axis is then aimed along that 2D vector, so a rotated dir of (1, 0, 0) points it along
        // +x.
        Vector2 temp;
        temp.x = dir.x;
        temp.y = dir.z;
        //判断枪口方向
        HitDir.transform.up = temp.normalized;
        // While the indicator is already shown, a new hit only turns it. The running OnHit keeps
        // its own 2-second timer, so the display is not lengthened.
        if (!HitDir.activeSelf)
        {
            StartCoroutine(OnHit());
        }
    }
    /// <summary>
    /// 爆头
    /// </summary>
    public void HeadShoot()
    {
        // A head shot while the icon is still up zeroes the shared showHeadtime. This restarts the
        // running fade instead of starting a second coroutine.
        if (!imgHeadShoot.gameObject.activeSelf)
        {
            StartCoroutine(ShowHeadShoot());
        }
        else
        {
            showHeadtime = 0;
        }
    }
    /// <summary>
    /// imgHit starts solid red and is lerped toward red at alpha 0.4 with factor time*0.5, which
    /// reaches 1 at 2 seconds. HitDir stays active for those 2 seconds.
    /// </summary>
    private IEnumerator OnHit()
    {
        Color temp = Color.red;
        imgHit.color = temp;
        temp.a = 0.4f;
        float time = 0;
        HitDir.SetActive(true);
        while (time < 2)
        {
            time = time + Time.deltaTime;
            imgHit.color = Color.Lerp(imgHit.color, temp, time * 0.5f);
            yield return 1;
        }
        HitDir.SetActive(false);
    }
    /// <summary>
    /// Flashes imgHit white and fades it to alpha 0.4 over one second of showHeadtime, keeping the
    /// head-shot icon active meanwhile.
    /// </summary>
    private IEnumerator ShowHeadShoot()
    {
        Color color = Color.white;
        imgHit.color = color;
        color.r = color.g = color.b = 1;
        color.a = 0.4f;
        imgHeadShoot.gameObject.SetActive(true);
        showHeadtime = 0;
        while (showHeadtime < 1)
        {
            showHeadtime = showHeadtime + Time.deltaTime;
            imgHit.color = Color.Lerp(Color.white, color, showHeadtime);
            yield return 1;
        }
        imgHeadShoot.gameObject.SetActive(false);
    }
    /// <summary>
    /// 团队赋值操作
    /// </summary>
    /// <param name="teamNums"></param>
    public void TeamInit(int teamNums)
    {
        imgTeamKilledInfo.gameObject.SetActive(true);
        imgKilled.gameObject.SetActive(false);
        txtTeamTargetNum.text = teamNums.ToString();
        txtTeam1Killed.text = 0.ToString();
        txtTeam2Killed.text = 0.ToString();
    }
    /// <summary>
    /// 生命赋值操作
    /// </summary>
    public void LifeInit()
    {
        imgTeamKilledInfo.gameObject.SetActive(false);
        imgKilled.gameObject.SetActive(true);
        txtKilled.text = 0.ToString();
        txtTime.text = 0.ToString("00") + ":" + 0.ToString("00");
    }
    /// <summary>
    /// 杀敌、拆弹、生存赋值
    /// </summary>
    /// <param name="targetNum"></param>
    public void OtherInit(int targetNum)
    {
        imgTeamKilledInfo.gameObject.SetActive(false);
        imgKilled.gameObject.SetActive(true);
        // The kill text reads killed/target, so targetNum 20 shows "0/20". LifeInit shows a bare
        // count instead.
        txtKilled.text = 0 + "/" + targetNum;
        txtTime.text = 0.ToString("00") + ":" + 0.ToString("00");
    }
    /// <summary>
    /// 更新拆弹进度
    /// </summary>
    /// <param name="pro"></param>
    public void UpdateBombProgress(float pro)
    {
        // Bomb progress arrives as a percentage: pro 45 fills the bar to 0.45 and shows "45%".
        // Rescue progress below uses a 0–1 scale.
        imgBombProgress.fillAmount = pro * 0.01f;
        txtBombProgress.text = pro.ToString("0") + "%";
    }
    /// <summary>
    /// 更新救援进度
    /// </summary>
    /// <param name="pro"></param>
    public void UpdateTeamProgress(float pro)
    {
        // pro runs from 0 to 1; the text shows it as 0% to 100%.
        imgTeamProgress.fillAmount = pro;
        txtTeamProgress.text = (pro * 100).ToString("0") + "%";
    }
    /// <summary>
    /// 血量状态
    /// </summary>
    /// <param name="b"></param>
    public void HPBar(bool b)
    {
        // The engine flag stops a second HPBarChange from starting while one is running. Passing
        // false ends the running loop on its next frame.
        startChange = b;
        if (!engine && startChange)
            StartCoroutine(HPBarChange());
    }
    /// <summary>
    /// 体力大小变化引擎
    /// </summary>
    /// <returns></returns>
    IEnumerator HPBarChange()
    {
        engine = true;
        while (startChange)
        {
            // time grows by 2 per second, so each swing between scale 0.95 and 1.02 lasts half a
            // second. At 1 the target flips and current is re-read from the actual parent scale,
            // so the next lerp starts where the last one ended.
            time += Time.deltaTime * 2;
            if(time>=1)
            {
                time = 0f;
                //改变目标值
                if(target!= tempBig)
                {
                    target = tempBig;
                }
                else
                {
                    target = tempSmall;
                }
                //更新当前值
                current = imgHp.transform.parent.localScale;
            }
            //不断趋近目标值 移动比例
            imgHp.transform.parent.localScale = Vector3.Lerp(current, target, time);
            yield return 1;
        }
        engine = false;
    }
}
