/*
 * Uses the same binding scheme as UIBase for widgets inside child components: names carry an '_m'
 * prefix (_mBtn, _mGO, _mText and so on) and a '.' before the bound method name instead of ':'.
 * Because of these prefixes, a UIBase parent walking the same hierarchy ignores these names. Each
 * instance keeps its own uiItemDic. ShowUI and HideUI drive _mGOContent, _mGOMask and the root as
 * UIBase does, but play no sounds.
 */
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;
public class UIBaseChild : MonoBehaviour {
    [HideInInspector]
    protected bool isBind = false;   //是否绑定过了
    [HideInInspector]
    public bool isThisUIShow = false;   //这个UI是否已经显示
    /// <summary>
    /// Keyed by the full child name, or by the part before the first '.' for _mBtn and _mToggle
    /// names.
    /// </summary>
    protected Dictionary<string,Object> uiItemDic = new Dictionary<string,Object>();
    private void Awake() {
        BindUI();
    }
    public virtual void BindUI()
	{
		// The flag is set before the walk, so a duplicate key that throws during Add leaves the
		// rest of the children unbound for good.
		if (isBind) return;
        isBind = true;
        // Includes inactive children and this object's own transform.
        Transform[] allChilder = transform.GetComponentsInChildren<Transform>(true);
        string str = "";
        foreach (var i in allChilder)
        {
            str = i.gameObject.name;    //按钮的命名规则: _mBtn.Method Method是绑定的方法

            // '_mBtnOk.OnOk' is stored as '_mBtnOk' and wired to OnOk. A Button whose name starts
            // with '.' is wired but not stored.
            if (str.StartsWith("_mBtn") || (str.StartsWith(".") && i.GetComponent<Button>()))  //按钮
            {
                this.BindButton(i);
                if(str.StartsWith("_mBtn"))
                {
                    str = str.Split('.')[0];
				    this.uiItemDic.Add(str, i.GetComponent<Button>());
                    continue;
                }
            }

			else if (str.StartsWith("_mGO"))    //游戏物体
			{
				this.uiItemDic.Add(str, i.gameObject);
			}
			else if (str.StartsWith("_mText"))    //文字
			{
                // Unlike UIBase, an _mText name without a Text component is skipped, so _Get
                // reports it as not found rather than as missing its component.
                if(i.GetComponent<Text>())
				    this.uiItemDic.Add(str, i.GetComponent<Text>());
                continue;
			}
            else if (str.StartsWith("_mImg"))
            {
                if(i.GetComponent<Image>())
                    this.uiItemDic.Add(str, i.GetComponent<Image>());
            }
            else if (str.StartsWith("_mRImg"))    //UGUI中的RImage
			{
                if(i.GetComponent<RawImage>())
                   this.uiItemDic.Add(str, i.GetComponent<RawImage>());
			}
            else if (str.StartsWith("_mSlider"))  //滑块
			{
                if(i.GetComponent<Slider>())
				    this.uiItemDic.Add(str, i.GetComponent<Slider>());
			}
            else if (str.StartsWith("_mToggle") || (str.StartsWith(".") && i.GetComponent<Toggle>()))   //开关
            {
                this.BindToggle(i.GetComponent<Toggle>());
                if (str.StartsWith("_mToggle"))
                {
                    str = str.Split('.')[0];
                    this.uiItemDic.Add(str, i.GetComponent<Toggle>());
                }
            }
            else if (str.StartsWith("_mInput") && i.GetComponent<InputField>())    //输入框
			{
				this.uiItemDic.Add(str, i.GetComponent<InputField>());
			}
		}
    }

    /// <summary>
    /// Casts the stored object to T, so a type mismatch throws InvalidCastException. A missing key
    /// logs the reason and returns null.
    /// </summary>
    public T _Get<T>(string name) where T : Object
    {
        if (this.uiItemDic.ContainsKey(name))
        {
            if(uiItemDic[name] == null)
            {
                Debug.LogError("组件:"+name+"上没有需要的组件");
                return null;
            }
            return (T)this.uiItemDic[name];
        }
        //如果还没有绑定 报错
        if (isBind == false)
        {
            Debug.LogError(GetType().Name + "未初始化,请检查是否先调用了基类的Awake方法");
        }
        else if(uiItemDic.Count == 0)
        {
            Debug.LogError("字典中没东西");
        }
        else {
            //如果绑定过了,从itemDic中实在找不到,则是因为没有按照规则进行命名
            //调用类名去报错
	        Debug.LogError("在"+gameObject.name+"面板下找不到组件:"+name);
        }
        return default(T);  //如果没有找到需要的组件则返回对应类型的null
    }

    //挂载在Button身上的的方法 通过反射寻找对应方法
	private void BindButton(Transform obj)   
    {
        if(obj.GetComponent<Button>() == null)
        {
            Debug.LogError("Button:"+obj.name+"上没有Button组件");
            return;
        }
        string[] ss = obj.name.Split('.');   //分割 命名里面写的那个函数
        if(ss.Length == 1)  //运行到这里不属于报错的范围， 属于忘记写添加事件的范围
		{
			return;
		}
        string methodName = ss[1];
        // The runtime class name lets the lookup reach methods on the derived class; public
        // methods are tried before non-public instance ones.
        System.Type type = System.Type.GetType(GetType().Name); //通过反射得到当前脚本类型
        MethodInfo method = type.GetMethod(methodName);
        if(method == null)
        {
            //自己如果是BaseUI,根据反射是找不到公共方法的，但是也应该避免使用私有的方法(虽然可以找到)
            BindingFlags flags =  BindingFlags.NonPublic | BindingFlags.Instance;
            method = type.GetMethod(methodName, flags);
        }
        if(method != null)
        {
            //添加事件
            obj.GetComponent<Button>().onClick.AddListener(()=> { //匿名函数添加反射调用的方法
                // Called with no arguments, so the bound method must be parameterless.
                method.Invoke(this, null); 
            });
            
		}
    }

    //类似Button 添加
    private void BindToggle(Toggle toggle)
    {
        string[] strs = toggle.name.Split('.');
        if(strs.Length == 1)
            return;
        string methodName = strs[1];
        System.Type type = System.Type.GetType(GetType().Name);
        MethodInfo method = type.GetMethod(methodName);
        if(method == null)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            method = type.GetMethod(methodName,flags);
        }
        if(method != null)
        {
            toggle.onValueChanged.AddListener((bool isOn)=> {
                // Passes the toggle's new state as the method's single bool argument.
                method.Invoke(this, new object[]{isOn});
            });
        }
    }

    //显示UI
	public virtual void ShowUI(bool showEffect=true)
	{
        if (uiItemDic.ContainsKey("_mGOContent"))
        {   
            var target = (GameObject)uiItemDic["_mGOContent"];   //显示content的内容
            if(showEffect){
                SetVisiable(target);
            }else{
                target.SetActive(true);
            }
        } 
        if(uiItemDic.ContainsKey("_mGOMask")){
            GameObject mask = (GameObject)this.uiItemDic["_mGOMask"];   //显示mask蒙版
            mask.SetActive(true);
        }
        // Plays no audio, unlike UIBase.ShowUI.
        isThisUIShow = true;
        this.gameObject.SetActive(true);    //显示整个UI
        
    }

    public virtual void HideUI() {
        bool showLayout=false;
        if (uiItemDic.ContainsKey("_mGOContent"))   //隐藏content panel
		{
			GameObject panel = (GameObject)this.uiItemDic["_mGOContent"];
			panel.SetActive(false);
            showLayout = true;
		}
        if(uiItemDic.ContainsKey("_mGOMask"))   //隐藏蒙版
		{
			GameObject mask = (GameObject)this.uiItemDic["_mGOMask"];
			mask.SetActive(false);
		}
        // With a content child, only the content is hidden and the root stays active.
        if(!showLayout)
		    this.gameObject.SetActive(false);
        isThisUIShow = false;
    }

    public virtual void Close() {
        this.HideUI();
    }
    /// <summary>
    /// Turns the target on, then tweens it from 0.3 scale to full size over 0.35 s.
    /// </summary>
    public static void SetVisiable(GameObject target){
        target.gameObject.SetActive(true);
        target.transform.localScale = Vector3.one*0.3f;         
        target.transform.DOScale(Vector3.one, 0.35f);
    }
}
