/*
 * Dialog with a title, a description, two button labels and an icon, exposed as properties that
 * read and write the widgets directly. The B button calls a method on target by name through
 * reflection, passing paras as arguments, then hides the dialog. The A button only hides it. Set
 * target, methodName and paras before B is clicked.
 */
using UnityEngine;
using System;
using System.Reflection;

public class StaticTip : MonoBehaviour {
	
	//文本
	public UILabel tittleLabel;
	public UILabel descriptionLabel;
	public UILabel aLabel;
	public UILabel bLabel;
    public UIIcon icon;
	
	//执行函数参数
	public object target ;
	public String methodName;
	public int[] paras;
	//属性
	public String tittle{
		get{
			return tittleLabel.text;
		}
		set{
			tittleLabel.text=value;
		}
	}
	
	public String aString{
		get{
			return aLabel.text;
		}
		set{
			aLabel.text=value;
		}
	}
    public String bString
    {
		get{
			return bLabel.text;
		}
		set{
			bLabel.text=value;
		}
	}
	
	public String descriptionString{
		get{
			return descriptionLabel.text;
		}
		set{
			descriptionLabel.text =value;
		}
	}
	
	public String iconName
	{
		get
		{
			return icon.url;
		}
		set
		{
            icon.SetIcon(value);
		}
	}

    private MethodInfo GetMethod()//获取B按钮事件中执行的方法
    {
  		Type type = target.GetType();// 获取Type对象对应当前对象类型
        // Covers public and non-public, instance and static methods. DeclaredOnly excludes methods
        // inherited from base classes.
        BindingFlags flags = BindingFlags.Default |
                            BindingFlags.NonPublic |
                            BindingFlags.Instance |
                            BindingFlags.DeclaredOnly | 
                            BindingFlags.Static |
                            BindingFlags.Public;
        // The lookup uses the name alone, so an overloaded name makes Type.GetMethod throw an
        // ambiguous-match exception.
        MethodInfo methodInfo=type.GetMethod(methodName, flags);//反射

        return methodInfo;
    }
	
	private void BButtonClick()//按钮事件绑定方法
	{
		MethodInfo method=GetMethod();
		if(paras!=null)
		{
			int parasLength = paras.Length;
			// Each int is boxed into the argument array in order, so the target method's
			// parameters must accept ints.
			object[] args = new object[paras.Length];
			for (int i = 0; i < parasLength; i++)
			{
				args[i]=paras[i];
			}
			method.Invoke(target, args);
		}
		else
        {
            method.Invoke(target, null);
        }
		NGUITools.SetActive(gameObject,false);
	}
	private void AButtonClick()//关闭按钮
	{
		NGUITools.SetActive(gameObject,false);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
