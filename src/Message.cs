/// <summary>
/// A message carrying a name, a body and a type.
/// </summary>
public class Message : IMessage
{

	#region Private FIELDS

	/// <summary>
	/// Message name.
	/// </summary>
	private string m_name;
    /// <summary>
	/// The Message Type, considered application dependent data
	/// </summary>
	private string m_type;
	/// <summary>
	/// The Message body, considered application dependent data
	/// </summary>
	private object m_body;

	#endregion

	#region CONSTRUCTORS

    /// <summary>
    /// The shorter constructors pass null for the body and the type.
    /// </summary>
    public Message(string name)
        : this(name, null, null)
    {
    }

    public Message(string name, object body)
        : this(name, body, null)
    {
    }

    /// <summary>
    /// Name has no setter, so it is fixed here. Body and Type can still change later.
    /// </summary>
    public Message(string name, object body, string type)
	{
		m_name = name;
		m_body = body;
		m_type = type;
	}

	#endregion

	#region PUBLIC METHODS

    /// <summary>
    /// Get a string representation of this Message object. (Good for debugging)
    /// </summary>
    public override string ToString()
	{
		// A missing body or type prints as "null" instead of throwing.
		string msg = "Notification Name: " + Name;
		msg += "\nBody:" + ((Body == null) ? "null" : Body.ToString());
		msg += "\nType:" + ((Type == null) ? "null" : Type);
		return msg;
	}

	#endregion

	#region PUBLIC GETTER/SETTER METHODS

	/// <summary>
	/// Get the Message name.
	/// </summary>
	public virtual string Name
	{
		get { return m_name; }
	}

	/// <summary>
	/// Get or set the Message body.
	/// </summary>
	public virtual object Body
	{
		get { return m_body; }
		set { m_body = value; }
	}
	/// <summary>
	/// Get or set the Message type.
	/// </summary>
	public virtual string Type
	{
		get { return m_type; }
		set { m_type = value; }
	}

	#endregion
}
