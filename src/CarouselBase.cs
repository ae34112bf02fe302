using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>base of the selection panels (game mode, language...). <br/>
/// it's a carousel menu. <br/>
/// CarouselButton are arranged on two circle. you can go left or right between item in circle.</para>
/// </summary>
abstract internal class CarouselBase : BKMenuPanel
{
    /// <summary>
    /// direction for the carouselBase menu. Use to Animation or to dragging
    /// </summary>
    internal enum CarouselDirection
    {
        Horizontal,
        Vertical
    };    

    /// <summary>
    /// states of the carousel menu
    /// </summary>
    protected enum CarouselStates
    {
        CS_Idle,
        CS_GoingRight,
        CS_GoingLeft,
        CS_Sliding,
        CS_Busy,
        CS_Count
    };

    [Tooltip("The list of CarouselButton object contained in the Carousel.")]
    public CarouselButton[] Buttons;                              // Free access to the list of CarouselButton available in this class.

    [Tooltip("The translation multiplier used to know the position of each CarouselButton while rotating the Carousel. The TweenPosition attributes of each CarouselButton should be multiple of this number to prevent any visual glitchs.")]
    public float TweenDisplacementFactor = 355;

    [Tooltip("Whether or not this Carousel should loop, meaning the an end's button will be recycle to become the other end's one.")]
    public bool loopingCarousel = true;


    [Tooltip("The direction of the input the Carousel should respond to.")]
    public CarouselDirection Direction;


    protected int MiddleButtonIndex;    // Index of the middle Button in the Buttons array
    protected int SelectedElementIndex; // Index of the element currently selected as defined in the GameManager's list.

    private List<UITweener> GoNextTweeners = new List<UITweener>();      // list of UITweener object necessary for go next transition (contains UITweener object with group equal to 1)
    private List<UITweener> GoPreviousTweeners = new List<UITweener>();  // list of UITweener object necessary for go previuous transition (contains UITweener object with group equal to 2)
    private float TweenDuration = 0.35f;            // Duration of translation for each button
    private float CurrentTweenTime;                 // Time since the beginning of the translation.
    private float CurrentTweenFactor;               // translation factor// value between 0 and 1
    private bool SlidingLeft = true;                // to determine the current direction for sliding-right or left
    protected CarouselStates CurrentCarouselState;  // to determine the current state of menu
    private float CurrentSpeed;                     // current speed of sliding
    private bool IsPressing;                        // to know if user press
    private bool IsDragging;                        // detect touch press

    //drag
    private float DraggingFactor;                   // drag factor
    private float XFactor = 1.0f;                   // reduction for dragging Factor
    private float YFactor = 1.0f;                   // reduction for dragging Factor.
    private Vector2 ScreenResolution = new Vector2();   // current resolution of screen  
    private bool FirstDrag = true;                      // determine if it is first drag
    private bool DragComputed = true;                   // drag computed


    protected CarouselStates CarouselState
    {        
        get
        {
            return CurrentCarouselState;
        }
        set
        {
            if (CurrentCarouselState != value)
            {
                CurrentCarouselState = value;
                OnStateChanged();
            }            
        }
    }

    /// <summary>
    /// Build the list of elements displayed by the carousel.
    /// </summary>
    protected abstract void InitializeElementList();

    /// <summary>
    /// Number of elements displayed by the carousel.
    /// </summary>
    protected abstract int GetElementCount();

    /// <summary>
    /// Fill a button with the given element.
    /// </summary>
    /// <param name="ButtonIndex">index of the button to fill</param>
    /// <param name="CurrentElement">index of the element</param>
    protected abstract void SetButton(int ButtonIndex, int CurrentElement);

    /// <summary>
    /// defautl value
    /// </summary>
    protected override void Awake()
    {
        ScreenResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
        // Drag deltas are scaled to a 768-pixel-high reference screen, so a 1536-high screen
        // halves each pixel of drag (768/1536 = 0.5).
        XFactor = 768.0f / ScreenResolution.y;
        YFactor = 768.0f / ScreenResolution.y;
        // The middle button shows the selected element; with 5 buttons it is index 2, with two
        // neighbours on each side.
        MiddleButtonIndex = Buttons.Length / 2;
        InitializeTweeners();
        base.Awake();
    }

    /// <summary>
    /// Unity method
    /// On Every frame, refresh menu according to the current state.
    /// </summary>
    protected virtual void Update()
    {        
        // Button-driven moves run for TweenDuration seconds; the factor is clamped to 0..1 so a
        // long frame never overshoots the tween end.
        if (CarouselState == CarouselStates.CS_GoingLeft || CarouselState == CarouselStates.CS_GoingRight)
        {
            CurrentTweenTime += Time.deltaTime;
            CurrentTweenFactor = CurrentTweenTime / TweenDuration;
            CurrentTweenFactor = Mathf.Clamp01(CurrentTweenFactor);
            UpdateTweeners(CarouselState == CarouselStates.CS_GoingLeft, CurrentTweenFactor);
            if (CurrentTweenFactor >= 1.0f)
            {
                CarouselState = CarouselStates.CS_Idle;
            }
        }
        if (CarouselState == CarouselStates.CS_Sliding)
        {
            UpdateSliding();
        }
    }

    /// <summary>
    /// Enable the menu and init buttons.
    /// </summary>
    protected void OnEnable()
    {
        StopCarousel();
        InitializeElementList();        
        UpdateMenu(SelectedElementIndex);
    }

    /// <summary>
    /// Refresh the buttons 
    /// </summary>
    /// <param name="ButtonIndex">index of the button to refresh</param>
    /// <param name="CurrentElement">index of the current element to refresh</param>
    private void SetButtonCheck(int ButtonIndex, int CurrentElement)
    {        
        if (Buttons != null && ButtonIndex < Buttons.Length && Buttons[ButtonIndex] != null)
        {            
            // Out-of-range elements hide the button, which is how a non-looping carousel shows
            // empty slots at its ends.
            if (CurrentElement >= 0 && CurrentElement < GetElementCount())
            {
                Buttons[ButtonIndex].SetVisible(true);
                SetButton(ButtonIndex, CurrentElement);
            }
            else
            {
                Buttons[ButtonIndex].SetVisible(false);
            }
        }        
    }


    /// <summary>
    /// Refresh the buttons
    /// </summary>
    /// <param name="SelectedElement">index of the item in the menu to select</param>
    protected virtual void UpdateMenu(int SelectedElement)
    {
        int Count = GetElementCount();

        // Only a non-negative selection is drawn; a negative one leaves the buttons and
        // SelectedElementIndex unchanged.
        if (SelectedElement >= 0  && Count >= 0)
        {
            int CurrentIndex = SelectedElement;
            SetButtonCheck(MiddleButtonIndex, CurrentIndex);

            for (int i = MiddleButtonIndex - 1; i >= 0; --i)
            {
                --CurrentIndex;
                // Without looping, indices run past the ends and SetButtonCheck hides those
                // buttons instead of wrapping.
                if (CurrentIndex < 0 && loopingCarousel)
                {
                    CurrentIndex = Count - 1;
                }
                SetButtonCheck(i, CurrentIndex);
            }

            CurrentIndex = SelectedElement;
            for (int i = MiddleButtonIndex + 1; i < Buttons.Length; ++i)
            {
                ++CurrentIndex;
                if (CurrentIndex > Count - 1 && loopingCarousel)
                {
                    CurrentIndex = 0;
                }
                SetButtonCheck(i, CurrentIndex);
            }            

            SelectedElementIndex = SelectedElement;
        }        
    }

    /// <summary>
    /// Store the UITweener in a list to be able to use it several time
    /// </summary>
    private void InitializeTweeners()
    {
        UITweener[] Tweeners = GetComponentsInChildren<UITweener>();
        for (int i = 0; i < Tweeners.Length; ++i)
        {
            Tweeners[i].method = UITweener.Method.Linear;   // To have a linear translation on every translation component.
            // Tween group 1 drives the move to the next element and group 2 the move to the
            // previous one; tweeners in other groups are only disabled.
            if (Tweeners[i].tweenGroup == 1)
            {
                GoNextTweeners.Add(Tweeners[i]);
            }
            else if (Tweeners[i].tweenGroup == 2)
            {
                GoPreviousTweeners.Add(Tweeners[i]);
            }
            Tweeners[i].StopAllCoroutines();
            // Tweeners are disabled so they only move when sampled by hand from Update or
            // UpdateSliding.
            Tweeners[i].enabled = false;

          
        }       
        // A first drag call at startup clears FirstDrag's effect on the tween factor before any
        // real input arrives; the drag flags and sliding state it sets are then reset to idle.
        Dragging(new Vector2(10, 10));
        IsDragging = false;
        DragComputed = true;
        CurrentSpeed = 0.0f;
        CarouselState = CarouselStates.CS_Idle;

    }

    /// <summary>
    /// Called to start the translation to the next element
    /// </summary>
    internal void GoNext()
    {
        Debug.Log("Go Next");
        if (CarouselState == CarouselStates.CS_Idle)
        {
            // The index advances before the tweens are sampled from 0, so the buttons show the new
            // content while they slide in from the old positions.
            GoToNextIndex(1);
            for (int i = 0; i < GoNextTweeners.Count; ++i)
			{				
                GoNextTweeners[i].Sample(0,false);                
			}
            CarouselState = CarouselStates.CS_GoingLeft;
        }        
    }


    /// <summary>
    /// Called to start the translation to the Previous element
    /// </summary>
    internal void GoPrevious()
    {
        // The log text says "Go Next" here too, though this starts the previous-element move.
        Debug.Log("Go Next");
        if (CarouselState == CarouselStates.CS_Idle)
        {
            GoToNextIndex(-1);            
            for (int i = 0; i < GoPreviousTweeners.Count; ++i)
            {               
                GoPreviousTweeners[i].Sample(0,false);
            }
            CarouselState = CarouselStates.CS_GoingRight;
        }        
    }

    /// <summary>
    /// Get next Index
    /// </summary>
    /// <param name="Step"></param>
    private void GoToNextIndex(int Step)
    {
        int Index = SelectedElementIndex + Step;
        bool Bounded = false;
        if (Index < 0)
        {
            // At an end, a looping carousel wraps to the other end; a non-looping one stays put
            // and its motion is stopped at once.
            Index = loopingCarousel ? GetElementCount() - 1 : 0;
            Bounded = true;
        }
        else if (Index > GetElementCount() - 1)
        {
            Index = loopingCarousel ? 0 : GetElementCount() - 1;
            Bounded = true;
        }
        if (Bounded && !loopingCarousel)
        {
            CurrentSpeed = 0.0f;
            CurrentTweenFactor = 1.0f;
        }
        CurrentTweenTime = 0.0f;
        FirstDrag = false;
        UpdateMenu(Index);
    }

    /// <summary>
    /// updates the direction that the buttons will take while moving.
    /// </summary>
    /// <param name="GoLeft"></param>
    /// <param name="Factor"></param>
    private void UpdateTweeners(bool GoLeft, float Factor)
    {
        List<UITweener> Tweeners = new List<UITweener>();
        if (GoLeft)
        {
            Tweeners = GoNextTweeners;
        }
        else
        {
            Tweeners = GoPreviousTweeners;
        }

        if (Tweeners != null)
        {
            for (int i = 0; i < Tweeners.Count; ++i)
            {
                // Samples CurrentTweenFactor rather than the Factor argument, so callers must set
                // CurrentTweenFactor first.
                Tweeners[i].Sample(CurrentTweenFactor, true);
            }
        }
    }

    /// <summary>
    /// Get the delta position of the element.
    /// </summary>
    /// <param name="Delta"></param>
    public void Dragging(Vector2 Delta)
    {
        float Factor = 0;
        float RealityFactor = 0.0f;

        if (Direction == CarouselDirection.Horizontal)
        {
            Factor = Delta.x;
            RealityFactor = XFactor;
        }
        else
        {
            Factor = Delta.y;
			RealityFactor = YFactor;

        }        

        bool CanBeProcessed = true;
        if (!loopingCarousel)
        {            
            // In a non-looping carousel, a drag further past the last or first element is ignored
            // once the tween has settled (factor above 0.99).
            if (Factor < 0.0f && SelectedElementIndex >= GetElementCount() - 1 && SlidingLeft ||
                Factor > 0.0f && SelectedElementIndex <= 0 && !SlidingLeft)
            {
                if (CurrentTweenFactor > 0.99f)
                {
                    CanBeProcessed = false;                   
                }
            }

        }

        if (CanBeProcessed)
        {
            CarouselState = CarouselStates.CS_Sliding;
            // Converts pixels to a fraction of one button step: a 71-pixel drag at factor 1 with
            // displacement 355 gives 0.2 of a step.
            DraggingFactor = Mathf.Abs(Factor) * RealityFactor / TweenDisplacementFactor;
            CurrentSpeed = DraggingFactor / Time.deltaTime;
            bool NewSlidingLeft = (Factor < 0.0f);
            // On a direction change the factor is mirrored (0.3 becomes 0.7) and the index is
            // stepped back, so the buttons stay where they were while the tween is sampled from
            // the other side.
            if (NewSlidingLeft != SlidingLeft || FirstDrag)
            {
                CurrentTweenFactor = 1.0f - CurrentTweenFactor;
                if (!FirstDrag)
                {
                    GoToNextIndex(SlidingLeft ? 1 : -1);
                }
            }
            SlidingLeft = NewSlidingLeft;
            IsDragging = true;
            DragComputed = false;
        }
    }

    /// <summary>
    /// Sliding manager
    /// </summary>
    private void UpdateSliding()
    {        
        if (!IsDragging)
        {
            CurrentTweenFactor += CurrentSpeed * Time.deltaTime;
        }
        else if (!DragComputed)
        {
            // In a non-looping carousel, a drag that would pass the end is pinned to a full step.
            if (!loopingCarousel && (CurrentTweenFactor + DraggingFactor > 1.0f))
            {
                if (SelectedElementIndex >= GetElementCount() - 1 && SlidingLeft ||
                    SelectedElementIndex <= 0 && !SlidingLeft)
                {
                    CurrentTweenFactor = 1.0f;                    
                }
                else
                {
                    CurrentTweenFactor += DraggingFactor;
                }
            }
            else
            {
                CurrentTweenFactor += DraggingFactor;
            }
            DragComputed = true;
        }
        // Each full step crossed advances the index and keeps the remainder, so a fast fling can
        // pass several elements in one frame.
        while (CurrentTweenFactor > 1.0f)
        {
            CurrentTweenFactor--;
            GoToNextIndex(SlidingLeft ? 1 : -1);
            // ComputeInertia with target 0 and 2 × speed as inertia eases the speed down a little
            // on each element passed.
            ComputeInertia(ref CurrentSpeed, 0.0f, CurrentSpeed * 2f);
        }
        if (CurrentSpeed > 0.0f)
        {
            // Holding a finger down brakes almost at once; otherwise decay grows with speed, at
            // least 3 units per second.
            CurrentSpeed -= Time.deltaTime * (IsPressing ? 10000.0f : 3.0f * (CurrentSpeed > 1.0f ? CurrentSpeed : 1.0f));
        }
        if (CurrentSpeed < 5.0e-3f)
        {
            CurrentSpeed = 0.0f;
        }
        // Once slow and released, the carousel snaps to the nearer end of the step: past half goes
        // to 1, otherwise back to 0.
        if (!IsPressing && !IsDragging && CurrentSpeed < 2.0f)
        {
            if (CurrentTweenFactor > 0.5f)
            {
                ComputeInertia(ref CurrentTweenFactor, 1.0f, (1.0f - CurrentTweenFactor) / 1.5f);
                if (CurrentTweenFactor >= 0.999f)
                {
                    CurrentTweenFactor = 1.0f;
                    CurrentSpeed = 0.0f;
                }
            }
            else
            {
                ComputeInertia(ref CurrentTweenFactor, 0.0f, CurrentTweenFactor / 1.5f);
                if (CurrentTweenFactor <= 0.001f)
                {
                    CurrentTweenFactor = 0.0f;
                    CurrentSpeed = 0.0f;
                }
            }
        }
        if (CurrentSpeed == 0.0f)
        {
            if (CurrentTweenFactor == 0.0f || CurrentTweenFactor >= 1.0f)
            {
                if (CurrentTweenFactor == 0.0f)
                {
                    // A snap back to 0 is stored as a full step on the previous index, so idle
                    // state always rests at factor 1.
                    CurrentTweenFactor = 1.0f;
                    GoToNextIndex(SlidingLeft ? -1 : 1);
                }
                if (!IsPressing)
                {
                    CarouselState = CarouselStates.CS_Idle;
                }
            }
        }
        UpdateTweeners(SlidingLeft, CurrentTweenFactor);
    }

    /// <summary>
    /// Eases out the tweening factor and translation speed to have a smooth dragging translation.
    /// </summary>
    /// <param name="v0"></param>
    /// <param name="v1"></param>
    /// <param name="Ine"></param>
    private void ComputeInertia(ref float v0, float v1, float Ine)
    {
        float dt = Time.deltaTime;        
        // kmax is the inertia in frames, at least 0.5; each call moves v0 toward v1 by
        // 1/(kmax+0.5) of the gap, so inertia 0 jumps straight to v1.
        float kmax = Mathf.Max(Ine, 0.5f * dt) / dt;        
        v0 = (v0 * (kmax - 0.5f) + v1) / (kmax + 0.5f);
    }
    
    /// <summary>
    /// when press/hold on screen
    /// </summary>
    /// <param name="Pressing"></param>
    public void Pressing(bool Pressing)
    {
        // Releasing after a drag clears both flags so UpdateSliding can coast and snap.
        if (!IsDragging)
        {
            IsPressing = Pressing;
        }
        else
        {
            IsPressing = false;
            IsDragging = false;
        }
    }

    /// <summary>
    /// Update carousel according to the current state.
    /// </summary>
    protected virtual void OnStateChanged()
    {
    }
    
    /// <summary>
    /// Stop the carousel and display CarouselButton item immediately.
    /// </summary>
    protected void StopCarousel()
    {
        if (CarouselState != CarouselStates.CS_Idle)
        {
            // Forces the tween to its end so enabling the panel never resumes a half-finished
            // move.
            CurrentTweenFactor = 1.0f;
            CurrentSpeed = 0.0f;            
            if (CarouselState == CarouselStates.CS_GoingLeft || CarouselState == CarouselStates.CS_GoingRight)
            {
                UpdateTweeners(CarouselState == CarouselStates.CS_GoingLeft, CurrentTweenFactor);
                if (CurrentTweenFactor >= 1.0f)
                {
                    CarouselState = CarouselStates.CS_Idle;
                }
            }
            if (CarouselState == CarouselStates.CS_Sliding)
            {
                UpdateSliding();
            }

        }
    }
}
