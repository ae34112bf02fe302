using UnityEngine;

/// <summary>
/// One intro slide: shows objectToDispplay, hides objectToHide, and moves on after duration seconds
/// when useTime is set, or on Skip otherwise.
/// </summary>
[System.Serializable]
public class Slide
{
    public bool useTime;
    public float duration ;
    public GameObject[] objectToDispplay;
    public GameObject[] objectToHide;

    public Slide()
    {
        this.useTime = true;
        this.duration = 3f;
        this.objectToDispplay = null;
        this.objectToHide = null;
    }

    /// <summary>
    /// Both arrays must be set; null from the constructor would throw here. objectToHide is hidden
    /// whatever enable is.
    /// </summary>
    public void activateSlide(bool enable)
    {
        foreach (GameObject obj in objectToDispplay)
            obj.SetActive(enable);
        foreach (GameObject obj in objectToHide)
            obj.SetActive(false);
    }
}

public class Diaporama : MonoBehaviour
{

    
    public Slide[] listOfSlide;
    public GameObject background;
    float _timer;
    int _indexOfSlide;
    float _durationCurrentSlide;
    bool _canDisplayDiaporama;

    public static event System.Action DiapoEnd; 


	/// <summary>
	/// With no slides the background is hidden and DiapoEnd is never raised.
	/// </summary>
	void Awake ()
    {
        if(listOfSlide != null && listOfSlide.Length > 0)
        {
            foreach (Slide currentSlide in listOfSlide)
                currentSlide.activateSlide(false);
            _canDisplayDiaporama = true;
            background.SetActive(true);
        }
        else
        {
            Debug.LogError("<b>DisclamerManager</b> 0 slide found");
            _canDisplayDiaporama = false;
            background.SetActive(false);
        }
    }

    void Start()
    {
        if (_canDisplayDiaporama)
        {
            _timer = 0;
            _indexOfSlide = 0;
            _durationCurrentSlide = listOfSlide[_indexOfSlide].duration;
            listOfSlide[_indexOfSlide].activateSlide(true);
            // A slide without a timer only advances on the Skip event.
            if (listOfSlide[_indexOfSlide].useTime == false)
                _canDisplayDiaporama = false;
        }
    }

    void OnEnable()
    {
        JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.Skip, NextDiapo);
    }

    void OnDisable()
    {
        JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.Skip, NextDiapo);
    }

    /// <summary>
    /// Skip also advances timed slides; after the last slide DiapoEnd fires once, and a further
    /// Skip would index past the array.
    /// </summary>
    public void NextDiapo(BKEventParameter args)
    {
        listOfSlide[_indexOfSlide].activateSlide(false);
        _indexOfSlide++;
        if (_indexOfSlide < listOfSlide.Length)
        {
            listOfSlide[_indexOfSlide].activateSlide(true);
            _timer = 0;
            _durationCurrentSlide = listOfSlide[_indexOfSlide].duration;
            if (listOfSlide[_indexOfSlide].useTime)
                _canDisplayDiaporama = true;
            else
                _canDisplayDiaporama = false;
        }
        else
        {
            if (DiapoEnd != null)
            {
                DiapoEnd();
            }

            _canDisplayDiaporama = false;
            background.SetActive(false);
        }
    }

	void Update ()
    {
        if (_canDisplayDiaporama)
        {
            _timer += Time.deltaTime;

            if(_timer >= _durationCurrentSlide && listOfSlide[_indexOfSlide].useTime)
            {
                NextDiapo(null);
            }
        }
	}
}
