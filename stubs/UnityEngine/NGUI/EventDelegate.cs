// Stand-in for NGUI's EventDelegate (NGUI not included): a target and a method name called by reflection, with parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	// A value handed to the method: the set value, else obj's field (or property) named field, else obj.
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		public Type expectedType = typeof(void);
		private object mValue;

		public Parameter() { }

		public object value
		{
			get
			{
				if (mValue != null)
					return mValue;
				if (ReferenceEquals(obj, null))
					return null;
				if (string.IsNullOrEmpty(this.field))
					return obj;
				Type t = obj.GetType();
				FieldInfo f = t.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null)
					return f.GetValue(obj);
				PropertyInfo p = t.GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return p != null ? p.GetValue(obj, null) : null;
			}
			set { mValue = value; }
		}

		internal Parameter CloneFor(Dictionary<object, object> map)
		{
			Parameter p = new Parameter();
			p.obj = (UnityEngine.Object)Cloner.Map(obj, map);
			p.field = field;
			p.expectedType = expectedType;
			p.mValue = Cloner.Map(mValue, map);
			return p;
		}
	}

	private MonoBehaviour mTarget;
	private string mMethodName;
	private Parameter[] mParameters;
	private Callback mCachedCallback;
	private MethodInfo mMethod;
	private bool mCached;

	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters
	{
		get
		{
			if (!mCached)
				Cache();
			return mParameters;
		}
	}

	public bool isValid
	{
		get
		{
			if (!mCached)
				Cache();
			return mCachedCallback != null || (mTarget != null && mMethod != null);
		}
	}

	public void Set(Callback call)
	{
		Clear();
		if (call == null)
			return;
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
		mParameters = new Parameter[0];
		mCached = true;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	private void Clear()
	{
		mCachedCallback = null;
		mMethod = null;
		mParameters = null;
		mCached = false;
	}

	// Finds the method (non-public too) and makes one Parameter for each of its parameters.
	private void Cache()
	{
		mCached = true;
		if (mCachedCallback != null || ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName))
		{
			if (mParameters == null)
				mParameters = new Parameter[0];
			return;
		}
		for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == mMethodName && !m.IsGenericMethodDefinition)
				{
					mMethod = m;
					break;
				}
			}
		}
		if (mMethod == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			mParameters = new Parameter[0];
			return;
		}
		ParameterInfo[] info = mMethod.GetParameters();
		if (mParameters == null || mParameters.Length != info.Length)
		{
			mParameters = new Parameter[info.Length];
			for (int i = 0; i < info.Length; i++)
				mParameters[i] = new Parameter();
		}
		for (int i = 0; i < info.Length; i++)
			mParameters[i].expectedType = info[i].ParameterType;
	}

	public bool Execute()
	{
		if (!mCached)
			Cache();
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mMethod == null || mTarget == null)
			return false;
		object[] args = null;
		if (mParameters.Length > 0)
		{
			args = new object[mParameters.Length];
			for (int i = 0; i < args.Length; i++)
				args[i] = mParameters[i].value;
		}
		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
		return true;
	}

	public override string ToString()
	{
		if (mTarget != null)
			return mTarget.GetType() + "/" + mMethodName;
		return mMethodName ?? "[delegate]";
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return !isValid;
		Callback cb = obj as Callback;
		if (cb != null)
			return mCachedCallback != null && mCachedCallback.Equals(cb);
		EventDelegate d = obj as EventDelegate;
		if (d != null)
		{
			if (ReferenceEquals(d, this))
				return true;
			if (mCachedCallback != null || d.mCachedCallback != null)
				return mCachedCallback != null && mCachedCallback.Equals(d.mCachedCallback);
			return ReferenceEquals(mTarget, d.mTarget) && mMethodName == d.mMethodName;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return 0;
	}

	// A copy for Instantiate: target and parameters that point into the copied hierarchy point to the copies.
	internal EventDelegate CloneFor(Dictionary<object, object> map)
	{
		EventDelegate d = new EventDelegate();
		d.oneShot = oneShot;
		d.mTarget = (MonoBehaviour)Cloner.Map(mTarget, map);
		d.mMethodName = mMethodName;
		if (mCachedCallback != null)
		{
			d.mCachedCallback = (Callback)Cloner.MapDelegate(mCachedCallback, map);
			d.mParameters = new Parameter[0];
			d.mCached = true;
		}
		else if (mParameters != null)
		{
			d.mParameters = new Parameter[mParameters.Length];
			for (int i = 0; i < mParameters.Length; i++)
				d.mParameters[i] = mParameters[i] == null ? new Parameter() : mParameters[i].CloneFor(map);
		}
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count)
					break;
				if (!ReferenceEquals(list[i], del))
					continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null)
			return false;
		foreach (EventDelegate del in list)
		{
			if (del != null && del.isValid)
				return true;
		}
		return false;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null)
			return null;
		foreach (EventDelegate d in list)
		{
			if (d != null && d.Equals(callback))
				return d;
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}
}
