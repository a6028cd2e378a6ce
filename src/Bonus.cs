/*
 * Runs a paid prize wheel. StartBonusGame charges through PlayerProxy.Instance.GetCoins(1500), and
 * on success it locks both buttons and spins the images' shared parent for a random 7 to 10
 * seconds, with speed shaped by curve ac. CheckAngle then picks the image nearest the check
 * marker's up direction. AwardAnimation shows that prize, re-enables the buttons and clears
 * isStart, and GetAward then pays out by index. StartBonusX and CheckX do the same with a
 * horizontally scrolling strip and pick the image nearest by distance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Bonus : MonoBehaviour {
    public static Bonus Instance;
    public Button btnBack;
    public Button btnStart;
    public Image[] imgBonus;
    public Image check;
    public AnimationCurve ac;
    public AnimationCurve ac2;
    private float minx;
    /// <summary>
    /// Set from a paid start until AwardAnimation ends; StartBonusGame and BackBonusGame return at
    /// once while it is set, so spins cannot overlap.
    /// </summary>
    public bool isStart = false;
    public void Init() {
        Instance = this;
        btnStart.onClick.AddListener(() => {
            StartBonusGame();
        });
        btnBack.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
    }
    public bool IsOK {
        get {
            return !isStart;
        }
    }
    public void StartBonusGame() {
        if (isStart)
            return;
        // If GetCoins returns false nothing changes: isStart stays false and both buttons stay
        // usable.
        if (PlayerProxy.Instance.GetCoins(1500)) {
            isStart = true;
            btnBack.interactable = false;
            btnStart.interactable = false;
            StartCoroutine(StartBonusRotate());
        }
    }
    public void BackBonusGame() {
        if (isStart)
            return;
        check.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator StartBonusX() {
        minx = -477;
        float timer = 0;

        // Integer arguments make Random.Range return an int, so s is 400 to 599 and t is 7 to 10
        // seconds.
        float s = Random.Range(400, 600);
        float speed = 0;

        int t = Random.Range(7, 11);
        while (timer <= t) {
            yield return 1;
            timer += Time.deltaTime;
            // Example: with s 500 and ac giving 0.25, speed is -375, so translating left by it
            // moves the images right at 375 units per second.
            speed = (ac.Evaluate(timer / t) - 1) * s;
            for (int i = 0; i < imgBonus.Length; i++) {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed);
            }
            for (int i = 0; i < imgBonus.Length; i++) {
                // An image past minx is moved one image width (taken from image 0) right of its
                // predecessor, or right of the last image for index 0, which keeps the strip
                // contiguous.
                if (imgBonus[i].rectTransform.localPosition.x <= minx) {
                    if (i == 0) {
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x +
                            imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    } else {
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x +
                            imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        CheckX();
    }
    void CheckX() {
        int temp = 0;
        for (int i = 0; i < imgBonus.Length; i++) {
            // The strict less-than keeps the lowest index on ties.
            if (Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[temp].transform.position)) {
                temp = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[temp].rectTransform, temp));
    }
    IEnumerator StartBonusRotate() {
        float timer = 0;

        float s = Random.Range(400, 600);
        float speed = 0;

        int t = Random.Range(7, 11);
        while (timer <= t) {
            yield return 1;
            timer += Time.deltaTime;
            // Example: s 500 and ac at 0.5 give 250 degrees per second about the z axis.
            speed = (ac.Evaluate(timer / t)) * s;
            imgBonus[0].transform.parent.Rotate(Vector3.forward, speed * Time.deltaTime);
        }
        CheckAngle();
    }
    /// <summary>
    /// 通过角度判断哪个奖励几获得
    /// </summary>
    private void CheckAngle() {
        int temp = 0;
        for (int i = 0; i < imgBonus.Length; i++) {
            // The winner is the image whose direction from the marker makes the smallest angle
            // with the marker's up vector; ties keep the lower index.
            if (Vector3.Angle(check.transform.up,
                imgBonus[i].transform.position - check.transform.position) < Vector3.Angle(check.transform.up, imgBonus[temp].transform.position - check.transform.position)) {
                temp = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[temp].rectTransform, temp));
    }
    IEnumerator AwardAnimation(RectTransform rct, int id) {
        Transform parentTemp = rct.parent;
        // Reparenting to the marker and moving to last sibling draws the prize above the others;
        // the saved parent is restored at the end.
        rct.parent = check.transform;
        rct.SetAsLastSibling();
        Vector3 oldPos = rct.position;
        Vector3 tempPos = check.transform.position;
        Vector3 tempScale = Vector3.one;
        float timer = 0;
        while (timer <= 2) {
            yield return 1;
            timer += Time.deltaTime;
            // During the first half second the prize slides toward the marker, for example halfway
            // at timer 0.25.
            if (timer < 0.5f)
                rct.position = Vector3.Lerp(oldPos, tempPos, timer * 2);
            tempScale.x = ac2.Evaluate(timer / 2) * 2;
            tempScale.y = ac2.Evaluate(timer / 2) * 2;
            rct.localScale = tempScale;
        }
        timer = 0;
        // The return Lerp clamps its fraction, so the frame that takes timer past 0.5 leaves the
        // prize exactly at oldPos with scale one.
        yield return new WaitForSeconds(1.5f);
        while (timer <= 0.5f) {
            yield return 1;
            timer += Time.deltaTime;
            rct.position = Vector3.Lerp(tempPos, oldPos, timer * 2);
            rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, timer * 2);
        }
        isStart = false;
        rct.parent = parentTemp;
        btnBack.interactable = true;
        btnStart.interactable = true;
        GetAward(id);
    }
    /// <summary>
    /// 发放奖励
    /// </summary>
    private void GetAward(int awardId) {
        // Indices follow imgBonus order; 0 and 1 both give back the 1500 the spin cost, and an
        // index above 6 gives nothing but still refreshes the labels.
        switch (awardId) {
            case 0:
                PlayerProxy.Instance.AddCoins(1500);
                break;
            case 1:
                PlayerProxy.Instance.AddCoins(1500);
                break;
            case 2:
                PlayerProxy.Instance.AddMedikit(4);
                break;
            case 3:
                PlayerProxy.Instance.AddCoins(2000);
                break;
            case 4:
                PlayerProxy.Instance.AddMedikit(6);
                break;
            case 5:
                // Goes through the Weapon.Locked setter, which saves only when the value changes.
                WeaponProxy.Instance.weaponDict["RSASS"].Locked = false;
                break;
            case 6:
                PlayerProxy.Instance.AddCoins(500);
                break;
            default:
                break;
        }
        MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        MenuPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        MenuPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
    }
}
