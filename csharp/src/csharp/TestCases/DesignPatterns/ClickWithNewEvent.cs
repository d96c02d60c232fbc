// Basic application with events.
using System;
using System.Runtime.CompilerServices;

    public class Button
    {
       /// <summary>
       /// Backing delegate for Click; it stays null until a handler is added and becomes null again
       /// when the last one is removed.
       /// </summary>
       private EventHandler Click_delegate;
       public event EventHandler Click {

	    // Synchronized locks the Button instance, so concurrent subscriptions cannot overwrite
	    // each other.
	    [MethodImpl(MethodImplOptions.Synchronized)]
	    add {
		Click_delegate += value;
           }

	    [MethodImpl(MethodImplOptions.Synchronized)]
	    remove {
		Click_delegate -= value;
	   }
       }
    }

    public class LoginDialog
    {
       Button OkButton;
       Button CancelButton;

       public LoginDialog()
       {
          OkButton = new Button();
          // The handler can only be attached after OkButton is created; in the reverse order this
          // line would dereference null.
          OkButton.Click += new EventHandler (OkButtonClick);
          CancelButton = new Button();
          CancelButton.Click += new EventHandler (CancelButtonClick);
       }

       // event handler
       void OkButtonClick(object sender, System.EventArgs e)
       {
       }

       // event handler
       void CancelButtonClick(object sender, System.EventArgs e)
       {
       }

    }
