/*
 * Creates an object of the type named "PlatformState" through reflection when the singleton is
 * built, then forwards calls by method name to that object's public methods. Each forwarding
 * method looks up the named method on the held object and invokes it with the given arguments;
 * they differ only in what they give back (a bool, the target's return value, or nothing). If the
 * type or its parameterless constructor cannot be found, the held object stays null and the calls
 * do nothing apart from returning false or null.
 */
using UnityEngine;
using System;
using System.Reflection;
using Object = UnityEngine.Object;

public class PlatformCall : Singleton<PlatformCall>
{
    /// <summary>
    /// Stays null unless the constructor succeeds; every method below checks it before use.
    /// </summary>
    private object mPlatform = null;

    public PlatformCall()
    {
        // An unqualified type name is resolved only in the calling assembly and mscorlib, so the
        // type must live in one of those.
        Type type = Type.GetType("PlatformState");
        if (type != null)
        {
            Debug.Log("Get class");
            ConstructorInfo cons = type.GetConstructor(Type.EmptyTypes);
            if (cons != null)
            {
                mPlatform = cons.Invoke(null);
                Debug.Log("Platform " + (mPlatform == null ? false : true));
            }
            else
            {
                Debug.Log("cons is null");
            }
        }
        else
        {
            Debug.Log("platform.PlatformState error!");
        }
    }

    /// <summary>
    /// Does nothing when no platform object was created.
    /// </summary>
    public void SetMessageObjName(string objName)
    {
        if (mPlatform != null) 
        {
            Type type = mPlatform.GetType();
            MethodInfo method = type.GetMethod("SetMessageObjName");
            method.Invoke(mPlatform, new object[] { objName });
        }
    }

    public bool Call(string func, params object[] Params)
    {
        if (mPlatform != null)
        {
            Type type = mPlatform.GetType();
            // GetMethod(string) finds public methods only; the arguments in Params must match the
            // target's parameters in count and type.
            MethodInfo method = type.GetMethod(func);
            if (method != null)
            {
                method.Invoke(mPlatform, Params);
                // True means the method was found and invoked, not that the target itself
                // succeeded.
                return true;
            }
            else
            {
                Debug.LogWarning("call " + func + " Error!");
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// A null jsonData invokes the target with no arguments, so it must take none; otherwise the
    /// target receives the string as its single argument.
    /// </summary>
    public bool CallWithParams(string func, string jsonData = null)
    {
        if (jsonData == null)
        {
            return Call(func);
        }
        return Call(func, jsonData);
    }

    /// <summary>
    /// 调取平台接口，返回方法返回值
    /// </summary>
    /// <param name="func">方法名</param>
    /// <param name="Params">参数列表</param>
    /// <returns>方法返回值</returns>
    public object CallToReturnVal(string func, params object[] Params)
    {
        if (mPlatform != null)
        {
            Type type = mPlatform.GetType();
            MethodInfo method = type.GetMethod(func);
            if (method != null)
            {
                // A void target also yields null here, so a null result does not by itself show
                // that the lookup failed.
                return method.Invoke(mPlatform, Params);
            }
            else
            {
                Debug.LogWarning("call " + func + " Error!");
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// 调取平台接口，无返回参数
    /// </summary>
    public void CallWithArray(string func, object[] Params) 
    {
         if (mPlatform != null)
         {
             Type type = mPlatform.GetType();
             MethodInfo method = type.GetMethod(func);
             if (method != null)
             {
                method.Invoke(mPlatform, Params);
             } 
             else
             {
                 Debug.Log("call " + func + " Error!");
             }
         }
    }
}
