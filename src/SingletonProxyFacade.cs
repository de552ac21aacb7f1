using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// This is really a hack for making out finite state declarative and clean
/// </summary>
public class SingletonProxyFacade {
    public static List<SingletonProxyInterface> ALIVE_SINGLETON_LIST = new List<SingletonProxyInterface> ();
}

/// <summary>
/// A simple template-class for turning class into a unity manager. 
/// </summary>
/// <typeparam name="T"></typeparam>

    public class Singleton<T> : MonoBehaviour, SingletonProxyInterface where T : MonoBehaviour
    {

        /// <summary>
        /// Instance that is kept alive as long as Scene is loaded.
        /// </summary>
        private static T _instance = null;


        /// <summary>
        /// Thread lock. Don't know if needed
        /// </summary>
        private static System.Object _lock = new System.Object();

        /// <summary>
        /// Save state..we are loaded ....
        /// </summary>
        private static bool _isLoaded = false;


        /// <summary>
        /// The precious static property. It does some "smart stuff" checking for dependencies.
        /// </summary>
        public static T Instance
        {
            get
            {
                lock (_lock)
                {
                    // The error is logged but execution continues; a destroyed singleton still
                    // falls through to a fresh lookup.
                    if(_destroyed)
                    {
                        
                        Debug.LogError(string.Format("[Singleton][{0}] Component was destroyed!", typeof(T).Name));
                    }
                    if (_instance == null)
                    {
                        // A lookup here means Awake has not yet set the instance, or OnDestroy
                        // cleared it.
                        _instance = FindObjectOfType<T>();
                        if (!Application.isEditor)
                        {
                            Debug.LogError(string.Format("[Singleton][{0}] Component not set on awake! Editor mode?", typeof(T).Name));
                            
                        }
                        // With more than one instance alive the first found is returned without
                        // trying createCallback.
                        if (FindObjectsOfType<T>().Length > 1)
                        {
                            Debug.LogError(string.Format("[Singleton][{0}] Something went really wrong  - there should never be more than 1 singleton! Reopening the scene might fix it.", typeof(T).Name));
                            return _instance;
                        }
                       
                        
                        // createCallback is only tried when no object of type T exists in any
                        // loaded scene.
                        if (_instance == null && createCallback != null)
                        {
                            _instance = createCallback();
                        }

                        if (_instance == null)
                        {
                            Debug.LogError(string.Format("[Singleton][{0}] Component is missing", typeof(T).Name));
        
                        }
                    }

                    return _instance;
                }
            }
        }

        public static T I
        {
            get { return Instance; }
        }

        /// <summary>
        /// Look sideways
        /// </summary>
        public static bool IsLoaded
        {
            get { return _isLoaded; }
        }

        /// <summary>
        /// Set when the registered instance is destroyed; Instance then logs an error.
        /// </summary>
        private static bool _destroyed = false;



        #region CALLBACKS

        /// <summary>
        /// Create callback if we can that is....
        /// </summary>
        /// <returns></returns>
        public delegate T CreateSingletonCallback();

        /// <summary>
        /// A static callback for creation.
        /// </summary>
        public static CreateSingletonCallback createCallback;

        /// <summary>
        /// Out callback that we run when we are really awake.
        /// </summary>
        public static Action runOnAwakeAction;
        #endregion

        public virtual void Awake()
        {
            // Flags are reset on every Awake, so a singleton destroyed and later recreated reads
            // as alive again.
            _destroyed = false;
            _isLoaded = true;
            lock (_lock)
            {
                // A second instance logs an error and pauses the editor but keeps running;
                // _instance still points at the first one.
                if (_instance == null)
                {
                    _instance = this as T;

                }
                else
                {
                    Debug.LogError(string.Format("[Singleton][{0}] Premature load detected!", typeof(T).Name));
                    Debug.Break();

                }
            }
            /// our callback
            SingletonProxyFacade.ALIVE_SINGLETON_LIST.Add(this);
            if (null != runOnAwakeAction)
            {
                runOnAwakeAction();
            }

        }

        /// <summary>
        /// Upon destruction we make sure to clean up. 
        /// </summary>
        public virtual void OnDestroy()
        {
            lock (_lock)
            {
                // Only the registered instance clears the static state; a rejected duplicate
                // leaves the live one in place.
                if (_instance == this)
                {
                    _isLoaded = false;
                    _instance = null;
                    _destroyed = true;
                }
            }
            SingletonProxyFacade.ALIVE_SINGLETON_LIST.Remove(this);
        }




        /// <summary>
        /// Get the names and stuff.
        /// </summary>
        /// <returns></returns>
        public string GetSingletonName()
        {
            return typeof(T).Name;
        }


    }
