/*
 * Generic base for UI panels: Awake fills the static Instance and Show and Hide toggle
 * UIGameObject. Each RegisterBtn overload adds a click listener that calls a delegate with a value
 * captured at registration: a GameObject, an int, the button's name, nothing, or a bool.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所有面板
/// </summary>
public class PanelBase<T> : MonoBehaviour {
    public static T Instance;
    public GameObject UIGameObject;
    #region UIManager
    public virtual void Awake() {
        // Instance is whatever T component sits on this GameObject; a subclass overriding Awake
        // must call base.Awake() or Instance stays unset.
        Instance = GetComponent<T>();
    }

    public virtual void Show() {
        UIGameObject.SetActive(true);
    }

    public virtual void Hide() {
        UIGameObject.SetActive(false);
    }

    #endregion

    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go) {
        btn.onClick.AddListener(() => {
            register(go);
        });
    }
    public void RegisterBtn(Button btn, RegisterNum register, int num) {
        btn.onClick.AddListener(() => {
            register(num);
        });
    }
    public void RegisterBtn(Button btn, RegisterName register) {
        btn.onClick.AddListener(() => {
            // btn.name is read at click time, so renaming the button changes the argument.
            register(btn.name);
        });
    }
    public void RegisterBtn(Button btn, RegisterNull register) {
        btn.onClick.AddListener(() => {
            register();
        });
    }
    public void RegisterBtn(Button btn, RegisterBool register, bool b) {
        btn.onClick.AddListener(() => {
            register(b);
        });
    }
}

public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterNum(int num);
public delegate void RegisterName(string name);
public delegate void RegisterNull();
public delegate void RegisterBool(bool b);
