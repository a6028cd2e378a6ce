using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spins continuously and plays a scale-in animation when shown.
/// </summary>
public class SelectedAni : MonoBehaviour {
    /// <summary>
    /// scale速度
    /// </summary>
    public float scaleSpeed = 0;
    /// <summary>
    /// 最开始scale大小
    /// </summary>
    public float scaleform = 0;
    /// <summary>
    /// 自转速度
    /// </summary>
    public float speedRotate = 0;
    // Update is called once per frame
    void Update() {
        transform.Rotate(Vector3.forward * Time.deltaTime * speedRotate);
    }
    public void PlayAni() {
        gameObject.SetActive(true);
        // 停止正在运行的协程
        this.StopCoroutine("Ani");
        // 运行协程
        this.StartCoroutine("Ani");
    }
    // 此协程用于Scale UI元素
    IEnumerator Ani() {
        float timer = 1;
        Vector3 form = new Vector3(scaleform, scaleform, scaleform);
        while (timer > 0) {
            yield return 1;
            timer -= Time.deltaTime * scaleSpeed;
            transform.localScale = Vector3.Lerp(form, Vector3.one, 1 - timer);
        }
    }
}
