///////////////////
//Event Messages//
/////////////////
//Reason:To Handle event messages and
//       the removal/adding of items to make those messages display.

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event is a template for creating events.
/// Events gets used by EventManager.cs.
/// </summary>
public class Event {

    private float _allocatedTime;  //Variable used to keep time(also used to delay "running" of the event.)
    private float _currentTime;    //Variable to keep track of how long the event has been active.

    private List<KeyValuePair<string, object>> _events;   //List that holds the events.

    private int _eventCount;        //Counts how many events in the list have been completed.
	private bool _subEventInProgress;

    private float _subEventStartTime;
    private float _subEventAllocatedTime;

    private TextMesh _eventText;            //TextMesh element to display it.
    private MeshRenderer _eventTextRenderer;//Renderer of the TextMesh element.

    private SpriteRenderer _textBox;

    private bool _eventComplete;

    private bool _disableControls;

    private bool _requirement;

    private int _type;

    public static string EVENT_MESSAGE = "message";  //Type reference to the message event.

    /// <summary>
    /// Returns the whether or not event is complete.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [event complete]; otherwise, <c>false</c>.
    /// </value>
    public bool eventComplete
    {
        get 
        { 
            return _eventComplete; 
        }
    }

    public bool disableControls
    {
        get
        {
            return _disableControls;
        }
    }

    public bool requirement
    {
        set
        {
            _requirement = value;
        }
    }

    public int type
    {
        get
        {
            return _type;
        }
    }


    //For EventHandler swich statement.

    /// <summary>
    /// Initializes a new instance of the <see cref="Event"/> class.
    /// </summary>
    /// <param name="eventDictionary">The event dictionary.</param>
    public Event(List<KeyValuePair<string, object>> eventDictionary)
    {
        //Instantiate variables.
        _events = eventDictionary;
        // Objects named "EventText" and "eventTextBox" must exist in the scene at construction, or
        // Find returns null and this throws. Constructing an event hides the shared text and box.
        _eventCount = 0;
        _currentTime = 0;
        _subEventInProgress = false;
        _eventComplete = false;

       _eventTextRenderer = GameObject.Find("EventText").GetComponent<MeshRenderer>();
       _eventTextRenderer.enabled = false;//initialize to false here.
       _eventText = GameObject.Find("EventText").GetComponent<TextMesh>();

        _textBox =   GameObject.Find("eventTextBox").GetComponent<SpriteRenderer>();
       _textBox.enabled = false;

       _requirement = false;
    }

    /// <summary>
    /// Handles sub-events and calls the subject events coresponding methods.
    /// </summary>
    /// <param name="eventType">Type of the event.</param>
    /// <param name="eventArgs">The event arguments.</param>
    private void subEventStart(string eventType,Message eventArgs)
    {
        switch (eventType)
        {
            case "message":
               // An allocatedTime of 0 makes the message wait until requirement is set back to
               // false from outside. Otherwise it ends on a timer.
               if(eventArgs.allocatedTime == 0)
               {
                   _requirement = true;
               }
               else
               {
                    _subEventAllocatedTime = eventArgs.allocatedTime;
               }
               _type = eventArgs.type;
                _eventTextRenderer.enabled = true;
                _eventText.text = eventArgs.message;
                _textBox.enabled = true;
                _disableControls = eventArgs.disableControls;
                return;
        }
    }
    
    /// <summary>
    /// Handles the end of a subevent.
    /// </summary>
    /// <param name="eventType">Type of the event.</param>
    private void subEventEnd(string eventType)
    {
        switch (eventType)
        {
            case "message":
                _eventTextRenderer.enabled = false;
                _textBox.enabled = false;
                break;
        }
        _subEventInProgress = false;
        _eventCount++;
    }

    /// <summary>
    /// Controls the event.
    /// </summary>
    public void Update()
    {
        //If there are more events to go through.
        if (_eventCount < _events.Count)
        {
            //If no subevent is in progress, call subeventstart, passing required values(like the key name and value, we also cast the value to the type of value we use).
            if (!_subEventInProgress)
            {
                // The value is cast with "as", so a non-Message value arrives as null and a
                // "message" key then throws. Other keys are still marked in progress and end on
                // the previous allocated time.
                subEventStart(_events[_eventCount].Key, _events[_eventCount].Value as Message);

                _subEventInProgress = true;
                // _currentTime is advanced at the end of Update, so the frame a sub-event starts
                // on already counts toward its time.
                _subEventStartTime = _currentTime;
            }
            else //Else perform a check, should we be ending the event/stopping the coresponding action.
            {
                //If the event has waited it alotted time if has.
                if (!_requirement)
                {
                    // For example, a sub-event started at 2.0 with 3 seconds allotted ends on the
                    // first frame where _currentTime reaches 5.0.
                    if (_currentTime >= _subEventStartTime + _subEventAllocatedTime)
                    {
                        // Ending increments _eventCount. The next sub-event starts on the
                        // following frame.
                        subEventEnd(_events[_eventCount].Key);
                    }
                }
            }
            //If we are here, no more events need to happen.
        }
        else
        {
            // An empty list completes on the first Update.
            _eventComplete = true; 
        }
        //Keep track of time, as its needed to delay the coroutines.
        _currentTime += Time.deltaTime;
    }
}
