/*
 * Base for UI windows, keeping a static stack of the open top-level windows that are not popups.
 * When a window is enabled it hides the current top and pushes itself; when it is disabled it pops
 * itself and, unless CloseAll is running, reopens the window below through OpenFromStack. The
 * camera is switched off when the first window opens and on when the last one closes. Windows with
 * a parentWindow stay off the stack and close when their parent closes. The hidden flag marks
 * windows put away by Hide, so their enable and disable skip the stack.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class FENLAREXWindow : MonoBehaviour
{
    public delegate void OnCloseHandler();

    /// <summary>
    /// Guards OnEnable and OnDisable so that subscriptions and stack changes happen once per open.
    /// </summary>
    public bool IsOpened { get; protected set; }
    public bool IsClosing { get; protected set; }

    public GameObject background;
    public RebornButton closeButton;

    [HideInInspector]
    public FENLAREXWindow parentWindow;

    public bool popUpWindow;

    protected bool closeIfBackgroundIsClicked = true;

    public event OnCloseHandler OnClose;

    protected GameObject instancedBackground;

    /// <summary>
    /// Created lazily by Open. OnEnable reads it without a null check, so a window's first showing
    /// must go through Open.
    /// </summary>
    static Stack<FENLAREXWindow> openedWindowsStack;
    public static event System.Action OnWindowsOpen;
    public static event System.Action OnWindowsClose;
    /// <summary>
    /// Set by Hide and cleared by Close; while it is set, OnEnable and OnDisable skip the stack and
    /// the camera.
    /// </summary>
    protected bool hidden = false;

    /// <summary>
    /// True during CloseAll, so OnDisable does not reopen the window below.
    /// </summary>
    public static bool closingAll = false;

    protected virtual void Awake()
    {        
        // IsOpened is still false here, so the OnDisable this triggers does nothing.
        gameObject.SetActive(false);
        if (background != null)
        {
            instancedBackground = Instantiate(background);
            instancedBackground.GetComponent<RebornButton>().OnClickEvent += HandleBackgroundClicked;
            instancedBackground.transform.SetParent(transform, false);

            instancedBackground.transform.position += Vector3.forward * 1100f;
            //Change windowChildren hierarchy position of backgroundChildren to performance issues 
            for (int i = 0; i < transform.childCount - 1; ++i)
            {
                // Each pass moves the current first child to the end. With children A, B, C and
                // the new background last, three passes give background, A, B, C, so the
                // background becomes the first child and draws behind the rest.
                Transform t = transform.GetChild(0);
                t.SetParent(null, false);
                t.SetParent(transform, false);
            }
        }
    }

    public virtual void Open()
    {
        //init openedwindows if is null
        if (openedWindowsStack == null)
        {
            openedWindowsStack = new Stack<FENLAREXWindow>();
        }

        // Popups and windows without a background skip the render texture setup.
        if (instancedBackground != null && !popUpWindow)
        {
            // if we have a render texture background, initialize it with the proper RTexture
            RenderTextureBackground rTextureBackground = instancedBackground.GetComponent<RenderTextureBackground>();
            if (rTextureBackground != null)
            {
                Texture lastRenderTexture = null;

                // This window is not on the stack yet, since OnEnable pushes it, so Peek gives the
                // window underneath, whose texture is passed to WindowOpened.
                if (openedWindowsStack.Count > 0)
                {
                    FENLAREXWindow lastWindow = openedWindowsStack.Peek();
                    if (lastWindow.instancedBackground != null)
                    {
                        RenderTextureBackground lastRenderTextureBackground = lastWindow.instancedBackground.GetComponent<RenderTextureBackground>();
                        if (lastRenderTextureBackground != null)
                        {
                            lastRenderTexture = lastRenderTextureBackground.imageRT.texture;
                        }
                    }
                }

                // OnWindowsOpen fires before activation in every branch.
                if (OnWindowsOpen != null)
                {
                    OnWindowsOpen();
                }
                //only activate the window if we are not closing currently
                if (!IsClosing)
                {
                    // Activation is skipped while a close is in progress, but WindowOpened still
                    // runs.
                    gameObject.SetActive(true);
                }

                rTextureBackground.WindowOpened(lastRenderTexture);
            }
            else
            {
                if (OnWindowsOpen != null)
                {
                    OnWindowsOpen();

                }
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (OnWindowsOpen != null)
            {
                OnWindowsOpen();

            }
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called on the window below when the top one closes. Its hidden flag is still set from Hide,
    /// so the OnEnable reached through Open does not push it a second time.
    /// </summary>
    protected virtual void OpenFromStack()
    {
        Open();
    }

    public virtual void Close(bool _withAnimation = true)
    {
        // Clearing hidden first lets OnDisable treat this as a real close and pop the stack.
        hidden = false;

        IsClosing = true;

        if (OnWindowsClose != null)
        {
            OnWindowsClose();
        }
        if (OnClose != null)
        {
            OnClose();
        }
        // Both branches deactivate at once through CloseTweenFinished, which fires OnDisable and
        // clears IsClosing.
        if (_withAnimation)
        {
            CloseTweenFinished();
        }
        else
        {
            CloseTweenFinished();
        }
    }

    /// <summary>
    /// Closes the all instantiated menus
    /// </summary>
    /// <param name="_exceptThisOne">The menu to be excluded from the closing logic</param>    
    public static void CloseAll(FENLAREXWindow _exceptThisOne = null)
    {        
        // Closes from the top of the stack down: the first window with a normal Close and the rest
        // without animation. closingAll stays true throughout, so each pop does not reopen the
        // window beneath it.
        bool first = true;

        closingAll = true;


        int stackLenght = openedWindowsStack == null ? 0 : openedWindowsStack.Count;
        Stack<FENLAREXWindow> skipped = new Stack<FENLAREXWindow>();

        // Every pass removes one entry, by Pop for a skipped window or through OnDisable for a
        // closed one, so the loop reaches each window counted at the start.
        for (int i = 0; i < stackLenght; i++)
        {

            // Peek returns the top entry each time; a skipped entry is set aside, so the next
            // iteration sees the window below it, and is put back after the loop.
            FENLAREXWindow currentWindow = openedWindowsStack.Peek();

            if (currentWindow == null)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("NUll FENLAREXWindow CloseAll() window = null", "This is protectet but should not happen", "no stack trace. Custom");
            }

            if (currentWindow == null || currentWindow == _exceptThisOne || currentWindow.IsClosing)
            {
                openedWindowsStack.Pop();
                if (currentWindow != null)
                {
                    skipped.Push(currentWindow);
                }
                // The windows below a skipped top are hidden, so none of them closes normally.
                first = false;
                continue;
            }

            if (first)
            {
                first = false;
                currentWindow.Close();
            }
            else
            {
                // Windows below the top were put away by Hide and are already inactive, so Close's
                // SetActive(false) fires no OnDisable. Forcing IsOpened back to true and calling
                // OnDisable directly unsubscribes them and pops them from the stack.
                currentWindow.Close(false);
                currentWindow.IsOpened = true;
                currentWindow.OnDisable();
            }
        }

        while (skipped.Count > 0)
        {
            openedWindowsStack.Push(skipped.Pop());
        }

        // A window that stays open keeps the camera off, though the last one closed turned it on.
        if (openedWindowsStack != null && openedWindowsStack.Count > 0 && CameraBehaviour.Instance != null)
        {
            CameraBehaviour.Instance.ToggleCamera(false);
        }

        closingAll = false;
    }



    /// <summary>
    /// Deactivates without leaving the stack. hidden makes the OnDisable this causes skip the pop
    /// and the camera.
    /// </summary>
    private void Hide()
    {
        hidden = true;
        CloseTweenFinished();
    }

    void CloseTweenFinished()
    {
        gameObject.SetActive(false);
        IsClosing = false;
    }

    protected virtual void OnEnable()
    {
        // Enabling a window that is already open does nothing, so handlers are not added twice.
        if (!IsOpened)
        {
            IsOpened = true;

            if (parentWindow != null)
            {
                parentWindow.OnClose += HandleParentOnClose;
            }

            if (closeButton != null)
            {
                closeButton.OnClickEvent += CloseHandler;
            }

            if (!hidden && parentWindow == null)
            {
                // An empty stack means no top-level window is showing, so the camera goes off; a
                // popup opening on an empty stack also does this.
                if (openedWindowsStack.Count == 0)
                {
                    CameraBehaviour cameraBehaviour = CameraBehaviour.Instance;
                    if (cameraBehaviour != null)
                    {
                        cameraBehaviour.ToggleCamera(false);
                    }
                }

                // Popups stay off the stack and leave the window beneath them visible.
                if (!popUpWindow)
                {
                    if (openedWindowsStack.Count > 0)
                    {
                        openedWindowsStack.Peek().Hide();
                    }
                    openedWindowsStack.Push(this);
                }
            }
        }
    }

    /// <summary>
    /// A background click closes every stacked window, not only this one, unless
    /// ToggleCloseIfBackgroundClicked(false) was called.
    /// </summary>
    private void HandleBackgroundClicked(GameObject _source)
    {
        if (closeIfBackgroundIsClicked)
        {
            CloseAll();
        }
    }

    private void CloseHandler(GameObject _source)
    {
        Close();
    }

    protected virtual void OnDisable()
    {
        if (IsOpened)
        {
            IsOpened = false;

            if (parentWindow != null)
            {
                parentWindow.OnClose -= HandleParentOnClose;
            }

            if (closeButton != null)
            {
                closeButton.OnClickEvent -= CloseHandler;
            }

            if (!hidden && parentWindow == null)
            {
                if (openedWindowsStack == null )
                {
                    Fabric.Crashlytics.Crashlytics.RecordCustomException("NUll FENLAREXWindow OnDisable() openedWindowsStack = null", "This is protectet but should not happen", "no stack trace. Custom");
                    return;
                }

                // This is the last top-level window closing (a popup is not on the stack), so
                // camera control is restored.
                if (openedWindowsStack.Count == (popUpWindow ? 0 : 1))
                {
                    CameraBehaviour cameraBehaviour = CameraBehaviour.Instance;
                    if (cameraBehaviour != null)
                    {
                        cameraBehaviour.ToggleCamera(true);
                    }
                }

                if (!popUpWindow)
                {
                    // Pops the top entry, which is normally this window.
                    FENLAREXWindow peekWindow = openedWindowsStack.Pop();

                    if (peekWindow == null)
                    {
                        Fabric.Crashlytics.Crashlytics.RecordCustomException( "NUll FENLAREXWindow OnDisable() . peekWindow = null " , "This is protectet but should not happen", "no stack trace. Custom");

                        return;
                    }

                    if (openedWindowsStack.Count > 0)
                    {
                        if (!closingAll)
                        {
                            // The window below stays on the stack; this reactivates it without
                            // pushing it again.
                            openedWindowsStack.Peek().OpenFromStack();
                        }
                    }
                    else if (peekWindow.instancedBackground != null)
                    {
                        // The stack is now empty, so the closed window's render texture background
                        // is switched off.
                        RenderTextureBackground rTextureBackground = peekWindow.instancedBackground.GetComponent<RenderTextureBackground>();
                        if (rTextureBackground != null)
                        {
                            rTextureBackground.DisableRenderTexture();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the (static) opened windows quantity. 
    /// </summary>
    /// <returns>The opened windows.</returns>
    public static int GetOpenedWindows()
    {
        // Popups and child windows are never pushed, so they are not counted; before the first
        // Open the stack is null and this returns 0.
        int returnValue = 0;
        if (openedWindowsStack == null)
        {
            returnValue = 0;            
        }
        else
        {
            returnValue = openedWindowsStack.Count;
        }
        return returnValue;
    }

    /// <summary>
    /// Gives the top of the stack, or null when the stack is missing or empty.
    /// </summary>
    public static FENLAREXWindow GetCurrentOpenedWindow()
    {
        FENLAREXWindow returnValue = null;
        if (openedWindowsStack != null && openedWindowsStack.Count > 0)
        {
            returnValue = openedWindowsStack.Peek();
        }

        return returnValue;
    }

    /// <summary>
    /// Child windows close without animation when their parent's OnClose fires.
    /// </summary>
    private void HandleParentOnClose()
    {
        Close(false);
    }

    public void ToggleCloseIfBackgroundClicked(bool _toggle)
    {
        closeIfBackgroundIsClicked = _toggle;
    }

    /// <summary>
    /// Empties the stack and clears closingAll without closing or disabling any window.
    /// </summary>
    public static void Reset()
    {
        if (openedWindowsStack != null)
        {
            openedWindowsStack.Clear();
        }
        closingAll = false;
    }
}
