/*
 * Mirrors the attached Toggle's on/off state into the public Pressed flag. Reset and Awake find
 * the Toggle, then Awake subscribes Click to its change event, so Pressed only changes after Awake
 * has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
#region 添加菜单项
    			[AddComponentMenu("UI/CALMEVIO/Effects/UI_Toggle")]
#endregion
public class UI_Toggle : MonoBehaviour {
    
    [HideInInspector]
    public bool Pressed;

    [HideInInspector]
            public Toggle toggle;

    	 

            #region 重置:在编辑器内被第一次添加时调用或者通过Reset命令重置时被调用

    		public virtual void Reset() {
            #region 获取组件

            toggle =this. GetComponent(typeof(Toggle)) as Toggle;
            if (! toggle) Debug. LogError("没有获取到Toggle");

            #endregion

    	}

    #endregion
    	    
            #region 唤醒(3in1):只在一开始运行的时候调用一次

    		public virtual void Awake() {
            #region 首先获取组件

            // Only looks up the Toggle when none is assigned, keeping one set by Reset or in the
            // editor.
            if (! toggle) toggle =this. GetComponent(typeof(Toggle)) as Toggle;

            #endregion
            
            //添加监听
            toggle. onValueChanged. AddListener((e) => Click());

    	}

    #endregion
            
    	    
            #region Click:当此UI被点击时调用这个方法

    		public virtual void Click() {
                // Reads isOn directly instead of using the event's argument.
                Pressed = toggle.isOn;
        }

    #endregion

    #region Main()


    	public virtual void Main(){
    		
    	}

    #endregion
}
