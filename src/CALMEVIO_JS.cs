/*
 * Reflection helpers that read or write a public field, or call a public method, on any component
 * by name; param is null for methods without arguments.
 */
using UnityEngine;
using System.Reflection; 

public static class CALMEVIO_JS {

	public static object GetC (Component script, string fieldName){
        // GetField by name alone finds public instance or static fields only.
        var fieldInfo = script.GetType().GetField(fieldName);
        return fieldInfo.GetValue(script);
    }

    public static void SetC (Component script, string fieldName, object value){
        var fieldInfo = script.GetType().GetField(fieldName);
        fieldInfo.SetValue(script, value);
    }

    //控制任何JS脚本的函数并且获取返回值param= {value1,value2},如果没有传入参数param= null
    public static object GetCFunction (Component script, string methodName, object[] param){
        // Invoke returns the method's result, or null for void methods.
        var methodInfo = script.GetType().GetMethod(methodName);
        return methodInfo.Invoke(script, param);
    }

    //控制任何JS脚本的函数但不获取返回值param= {value1,value2},如果没有传入参数param= null
    public static void SetCFunction (Component script, string methodName, object[] param){
        var methodInfo = script.GetType().GetMethod(methodName);
        methodInfo.Invoke(script, param);
    }

}
