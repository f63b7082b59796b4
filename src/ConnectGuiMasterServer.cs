/*
 * Hosts, lists and joins networked games through Unity's legacy networking and master server, and
 * runs a NAT capability test that decides whether hosting uses NAT punchthrough. Awake sets up the
 * window rectangles and may start a server. Update then calls TestConnection every frame until
 * doneTesting is set, and the resulting useNat flag is read by GoLan and by the Start Server
 * button. OnGUI draws the control window through MakeWindow when bb is true. GoLan, shuaxin,
 * StartLan and JoinLevel register, refresh, unregister and connect. Host registration and host
 * list requests both use gameName as the game type, so they only see each other's hosts while it
 * is the same.
 */
using System;
[System.Serializable]
public class ConnectGuiMasterServer : UnityEngine.MonoBehaviour
{
	public string gameName;
	public int serverPort;
	/// <summary>
	/// Assigned nowhere in the code shown.
	/// </summary>
	private float timeoutHostList;
	/// <summary>
	/// Time of the last host list request, from realtimeSinceStartup. The constructor sets it to
	/// -1000, so -1000 + 10 = -990 is already past and the first MakeWindow call requests the list
	/// at once.
	/// </summary>
	private float lastHostListRequest;
	private float hostListRefreshTimeout;
	private UnityEngine.ConnectionTesterStatus connectionTestResult;
	/// <summary>
	/// Stays false unless set elsewhere, so MakeClientWindow lists NAT hosts as well as direct
	/// ones.
	/// </summary>
	private bool filterNATHosts;
	private bool probingPublicIP;
	private bool doneTesting;
	/// <summary>
	/// Deadline in Time.time for the NAT probe that starts when the public IP port is blocked.
	/// </summary>
	private float timer;
	/// <summary>
	/// Set by TestConnection. It is false until a result needing NAT arrives, and it is passed to
	/// InitializeServer when hosting.
	/// </summary>
	private bool useNat;
	/// <summary>
	/// Holds a boxed Rect. Awake must run before OnGUI, because OnGUI casts this back to Rect.
	/// </summary>
	private object windowRect;
	private object serverListRect;
	private bool hideTest;
	private string testMessage;
	public bool bb;
	public bool isSX;
	public LanControl LC;
	public NetWork oo;
	public ConnectGuiMasterServer()
	{
		this.gameName = "Big Sword";
		this.serverPort = 25002;
		this.lastHostListRequest = -1000f;
		this.hostListRefreshTimeout = 10f;
		this.connectionTestResult = UnityEngine.ConnectionTesterStatus.Undetermined;
		this.testMessage = "Undetermined NAT capabilities";
		this.bb = true;
	}
	public virtual void OnFailedToConnectToMasterServer(UnityEngine.NetworkConnectionError info)
	{
		UnityEngine.Debug.Log(info);
	}
	/// <summary>
	/// Only these two errors change LC.tex.Text. Other errors are just logged and leave the text
	/// unchanged.
	/// </summary>
	public virtual void OnFailedToConnect(UnityEngine.NetworkConnectionError info)
	{
		UnityEngine.Debug.Log(info);
		if (info == UnityEngine.NetworkConnectionError.TooManyConnectedPlayers)
		{
			this.LC.tex.Text = "Connection limit has been reached";
		}
		else
		{
			if (info == UnityEngine.NetworkConnectionError.InvalidPassword)
			{
				this.LC.tex.Text = "please enter the Password";
			}
		}
	}
	public virtual void OnGUI()
	{
		// windowRect is written back each frame, so any position change returned by
		// GUILayout.Window is kept.
		if (this.bb)
		{
			this.windowRect = UnityEngine.GUILayout.Window(-800, (UnityEngine.Rect)this.windowRect, new UnityEngine.GUI.WindowFunction(this.MakeWindow), "Server Controls", new UnityEngine.GUILayoutOption[0]);
		}
	}
	/// <summary>
	/// Clears isSX, which shuaxin sets, and removes this host from the master server list.
	/// </summary>
	public virtual void StartLan()
	{
		this.isSX = false;
		UnityEngine.MasterServer.UnregisterHost();
	}
	/// <summary>
	/// An empty pass leaves Network.incomingPassword at whatever value it already had.
	/// maxConnections is passed as the connection limit.
	/// </summary>
	public virtual void GoLan(int maxConnections, string Name, string pass)
	{
		if (pass != string.Empty)
		{
			UnityEngine.Network.incomingPassword = pass;
		}
		UnityEngine.MonoBehaviour.print(maxConnections + " ren ");
		UnityEngine.MasterServer.ipAddress = "203.0.113.10";
		UnityEngine.MasterServer.port = 23568;
		// Starts listening on serverPort. It uses NAT only if the connection test has already set
		// useNat.
		UnityEngine.Network.InitializeServer(maxConnections, this.serverPort, this.useNat);
		// Registers under gameName with Name as the visible game name. shuaxin requests the list
		// with the same gameName.
		UnityEngine.MasterServer.RegisterHost(this.gameName, Name, "l33t game for all");
	}
	/// <summary>
	/// Returns the master server's current list when this peer is disconnected and the list is
	/// non-empty. Otherwise it returns the caller's array unchanged. PollHostList returns what has
	/// been received so far, so the request made here may only show up on a later call.
	/// </summary>
	public virtual UnityEngine.HostData[] shuaxin(UnityEngine.HostData[] hosts)
	{
		this.isSX = true;
		UnityEngine.MasterServer.RequestHostList(this.gameName);
		this.lastHostListRequest = UnityEngine.Time.realtimeSinceStartup;
		if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected && (UnityEngine.MasterServer.PollHostList().Length > 0))
		{
			hosts = UnityEngine.MasterServer.PollHostList();
		}
		return hosts;
	}
	public virtual void Awake()
	{
		// In every loaded level except index 17, a 32-slot server without NAT is started at once
		// on serverPort.
		if (UnityEngine.Application.loadedLevel != 17)
		{
			UnityEngine.Network.InitializeServer(32, this.serverPort, false);
		}
		// The control window starts 200 px past the right screen edge and 300 px above the top,
		// with a size of 200 by 60.
		this.windowRect = new UnityEngine.Rect(UnityEngine.Screen.width + 200, -300, 200, 60);
		this.serverListRect = new UnityEngine.Rect(0, 0, UnityEngine.Screen.width - 300, 100);
		// Starts the connection test. Update keeps polling the result through TestConnection until
		// doneTesting is set.
		this.connectionTestResult = UnityEngine.Network.TestConnection();
		if (UnityEngine.Network.HavePublicAddress())
		{
			UnityEngine.Debug.Log("This machine has a public IP address");
		}
		else
		{
			UnityEngine.Debug.Log("This machine has a private IP address");
		}
	}
	public virtual void Update()
	{
		if (!this.doneTesting)
		{
			TestConnection();
		}
	}
	/// <summary>
	/// Polled every frame from Update. Error, the NAT cases and a public IP that is reachable end
	/// the polling. Undetermined, PublicIPNoServerStarted and unknown results keep it going.
	/// </summary>
	public virtual void TestConnection()
	{
		this.connectionTestResult = UnityEngine.Network.TestConnection();
		switch (this.connectionTestResult)
		{
		case UnityEngine.ConnectionTesterStatus.Error:
			this.testMessage = "Problem determining NAT capabilities";
			this.doneTesting = true;
			break;
		case UnityEngine.ConnectionTesterStatus.Undetermined:
			this.testMessage = "Undetermined NAT capabilities";
			this.doneTesting = false;
			break;
		case UnityEngine.ConnectionTesterStatus.PublicIPIsConnectable:
			this.testMessage = "Directly connectable public IP address.";
			this.useNat = false;
			this.doneTesting = true;
			break;
		case UnityEngine.ConnectionTesterStatus.PublicIPPortBlocked:
			this.testMessage = "Non-connectble public IP address (port " + this.serverPort + " blocked), running a server is impossible.";
			this.useNat = false;
			// On the first pass a NAT test starts with a 10 s deadline. For example, at Time.time
			// 3.0 the timer becomes 13.0, and the first call after 13.0 turns on useNat and ends
			// testing.
			if (!this.probingPublicIP)
			{
				UnityEngine.Debug.Log("Testing if firewall can be circumvented");
				this.connectionTestResult = UnityEngine.Network.TestConnectionNAT();
				this.probingPublicIP = true;
				this.timer = UnityEngine.Time.time + 10f;
			}
			else
			{
				if (UnityEngine.Time.time > this.timer)
				{
					this.probingPublicIP = false;
					this.useNat = true;
					this.doneTesting = true;
				}
			}
			break;
		case UnityEngine.ConnectionTesterStatus.PublicIPNoServerStarted:
			this.testMessage = "Public IP address but server not initialized, it must be started to check server accessibility. Restart connection test when ready.";
			break;
		case UnityEngine.ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted:
			UnityEngine.Debug.Log("LimitedNATPunchthroughPortRestricted");
			this.testMessage = "Limited NAT punchthrough capabilities. Cannot connect to all types of NAT servers.";
			this.useNat = true;
			this.doneTesting = true;
			break;
		case UnityEngine.ConnectionTesterStatus.LimitedNATPunchthroughSymmetric:
			UnityEngine.Debug.Log("LimitedNATPunchthroughSymmetric");
			this.testMessage = "Limited NAT punchthrough capabilities. Cannot connect to all types of NAT servers. Running a server is ill adviced as not everyone can connect.";
			this.useNat = true;
			this.doneTesting = true;
			break;
		case UnityEngine.ConnectionTesterStatus.NATpunchthroughFullCone:
		case UnityEngine.ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone:
			UnityEngine.Debug.Log("NATpunchthroughAddressRestrictedCone || NATpunchthroughFullCone");
			this.testMessage = "NAT punchthrough capable. Can connect to all servers and receive connections from all clients. Enabling NAT punchthrough functionality.";
			this.useNat = true;
			this.doneTesting = true;
			break;
		default:
			this.testMessage = "Error in test routine, got " + this.connectionTestResult;
			break;
		}
	}
	public virtual void MakeWindow(int id)
	{
		this.hideTest = UnityEngine.GUILayout.Toggle(this.hideTest, "Hide test info", new UnityEngine.GUILayoutOption[0]);
		if (!this.hideTest)
		{
			UnityEngine.GUILayout.Label(this.testMessage, new UnityEngine.GUILayoutOption[0]);
			if (UnityEngine.GUILayout.Button("Retest connection", new UnityEngine.GUILayoutOption[0]))
			{
				UnityEngine.Debug.Log("Redoing connection test");
				// Clears the probe state and doneTesting so that Update runs the whole test
				// sequence again from the forced test started here.
				this.probingPublicIP = false;
				this.doneTesting = false;
				this.connectionTestResult = UnityEngine.Network.TestConnection(true);
			}
		}
		if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
		{
			UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Space(10);
			if (UnityEngine.GUILayout.Button("Start Server", new UnityEngine.GUILayoutOption[0]))
			{
				UnityEngine.Network.InitializeServer(32, this.serverPort, this.useNat);
				UnityEngine.MasterServer.RegisterHost(this.gameName, "stuff", "l33t game for all");
			}
			// The list refreshes on a click, or on its own once hostListRefreshTimeout (10 s) has
			// passed since the last request.
			if ((UnityEngine.GUILayout.Button("Refresh available Servers", new UnityEngine.GUILayoutOption[0])) || (UnityEngine.Time.realtimeSinceStartup > (this.lastHostListRequest + this.hostListRefreshTimeout)))
			{
				UnityEngine.MasterServer.RequestHostList(this.gameName);
				this.lastHostListRequest = UnityEngine.Time.realtimeSinceStartup;
			}
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.EndHorizontal();
		}
		else
		{
			if (UnityEngine.GUILayout.Button("Disconnect", new UnityEngine.GUILayoutOption[0]))
			{
				UnityEngine.Network.Disconnect();
				UnityEngine.MasterServer.UnregisterHost();
			}
			UnityEngine.GUILayout.FlexibleSpace();
		}
	}
	/// <summary>
	/// Draws one row per polled host. Setting filterNATHosts hides hosts that need NAT, but Begin
	/// and EndHorizontal still run for them, so the layout stays balanced.
	/// </summary>
	public virtual void MakeClientWindow(int id)
	{
		UnityEngine.GUILayout.Space(5);
		UnityEngine.HostData[] hostData = UnityEngine.MasterServer.PollHostList();
		int hostCount = hostData.Length;
		for (int i = 0; i < hostCount; ++i)
		{
			UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
			if ((this.filterNATHosts == false) || !hostData[i].useNat)
			{
				string connections = hostData[i].connectedPlayers + "/" + hostData[i].playerLimit;
				UnityEngine.GUILayout.Label(hostData[i].gameName, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Space(5);
				UnityEngine.GUILayout.Label(connections, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Space(5);
				string hostInfo = string.Empty;
				if (hostData[i].useNat)
				{
					UnityEngine.GUILayout.Label("NAT", new UnityEngine.GUILayoutOption[0]);
					UnityEngine.GUILayout.Space(5);
				}
				string[] ips = hostData[i].ip;
				int ipCount = ips.Length;
				for (int j = 0; j < ipCount; ++j)
				{
					// Builds one "ip:port " entry per address. With IPs A and B on port 25002 this
					// gives "A:25002 B:25002 ", while the label below shows "[A B:25002]".
					hostInfo = hostInfo + ips[j] + ":" + hostData[i].port + " ";
				}
				UnityEngine.GUILayout.Label("[" + string.Join(" ", ips) + ":" + hostData[i].port + "]", new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Label(hostInfo, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Space(5);
				UnityEngine.GUILayout.Label(hostData[i].comment, new UnityEngine.GUILayoutOption[0]);
				UnityEngine.GUILayout.Space(5);
				UnityEngine.GUILayout.FlexibleSpace();
				if (UnityEngine.GUILayout.Button("Connect", new UnityEngine.GUILayoutOption[0]))
				{
					UnityEngine.Network.Connect(hostData[i]);
				}
			}
			UnityEngine.GUILayout.EndHorizontal();
		}
	}
	/// <summary>
	/// With a password, it connects by the host's IP array and port. Without one, it passes the
	/// whole HostData to Network.Connect.
	/// </summary>
	public virtual void JoinLevel(UnityEngine.HostData host, string pass)
	{
		UnityEngine.MonoBehaviour.print(host.gameName + "--" + host.ip + "--" + host.port);
		if (pass != string.Empty)
		{
			UnityEngine.Network.Connect(host.ip, host.port, pass);
		}
		else
		{
			UnityEngine.Network.Connect(host);
		}
	}
	public virtual void Main()
	{
		// Marks this object to survive level loads.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
}
