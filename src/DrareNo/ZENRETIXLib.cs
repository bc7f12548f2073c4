using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace DrareNo
{
	/// <summary>
	/// CRC-64 algorithm.
	/// </summary>
	public class CRC64
	{
		/// <summary>
		/// Running register between Feed calls. It stays uninverted until Obtain, so input can be
		/// fed in any number of pieces and gives the same result as one call.
		/// </summary>
		private ulong crc;
		
		/// <summary>
		/// Initializes a new instance of the CRC64 class.
		/// </summary>
		public CRC64()
		{
			Reset();
		}
		
		/// <summary>
		/// Resets the internal state.
		/// </summary>
		public void Reset()
		{	
			// The register starts with all bits set, and Obtain inverts it again. With no input
			// fed, the result is therefore ~0 ^ ~0 = 0.
			crc = ~0UL;
			
			Console.Out.WriteLine("CRC64: --reset-- {0,16:X16}", crc);
		}
		
		/// <summary>
		/// Feeds a bytearray into the CRC calculator.
		/// </summary>
		/// <param name="data">Array of bytes to proccess.</param>
		public void Feed(byte[] data)
		{
			// Processes the whole array. A null array throws before any state changes.
			Feed(data, 0, data.Length);
		}
		
		/// <summary>
		/// Feeds a bytearray into the CRC calculator.
		/// </summary>
		/// <param name="data">Array of bytes to proccess.</param>
		/// <param name="offset">0 based starting offset.</param>
		public void Feed(byte[] data, int offset)
		{
			// Processes from offset to the end of the array. For example, a 10-byte array with
			// offset 4 feeds 6 bytes.
			Feed(data, offset, data.Length - offset);
		}
		
		/// <summary>
		/// Feeds a bytearray into the CRC calculator.
		/// </summary>
		/// <param name="data">Array of bytes to proccess.</param>
		/// <param name="offset">0 based starting offset.</param>
		/// <param name="length">Length in bytes to process, starting at offset.</param>
		public void Feed(byte[] data, int offset, int length)
		{
			// Bytes are taken in blocks of 80 only so that one trace line is written per block;
			// the checksum does not depend on the block size. For example, length 200 gives blocks
			// starting at 0, 80 and 160, with the last block covering 40 bytes.
			for (int i = 0; i < length; i += 80)
			{
				for (int j = 0; j < 80; j++)
				{
					int index = i + j;
					if (index >= length)
						break;
					// Offset and length are not checked up front. An out-of-range index throws
					// here, after the earlier bytes have already been folded into the register.
					byte b = data[offset + index];
					// Most-significant-bit-first update: the top byte of the register XOR the
					// input byte selects the table entry, and the register shifts left by 8. The
					// table must be built for this same non-reflected form.
					uint tableIndex = ((uint)(crc >> 56) ^ b) & 0xff;
					crc = crc64_table[tableIndex] ^ (crc << 8);
				}
				Console.Out.WriteLine("CRC64: {0,16:X16}", crc);
			}
		}
		
		/// <summary>
		/// Obtain the result of the CRC calculation.
		/// </summary>
		public ulong Obtain()
		{
			// Works on a copy, so the state is unchanged. Obtain can be called repeatedly, and
			// more data can still be fed afterwards.
			ulong result = crc;
			result ^= ~0UL;
			
			Console.Out.WriteLine("CRC64: --final-- {0,16:X16}", result);
			
			return result;
		}
		
		/// <summary>
		/// Returns the CRC result in a byte array ready to be appended.
		/// </summary>
		public byte[] GetBytes()
		{
			ulong value = Obtain();
			byte[] bytes = new byte[8];
			
			// Big-endian layout with the most significant byte first. For example,
			// 0x0102030405060708 becomes 01 02 03 04 05 06 07 08.
			bytes[7] = (byte)((value >> 0) & 0xff);
			bytes[6] = (byte)((value >> 8) & 0xff);
			bytes[5] = (byte)((value >> 16) & 0xff);
			bytes[4] = (byte)((value >> 24) & 0xff);
			bytes[3] = (byte)((value >> 32) & 0xff);
			bytes[2] = (byte)((value >> 40) & 0xff);
			bytes[1] = (byte)((value >> 48) & 0xff);
			bytes[0] = (byte)((value >> 56) & 0xff);
			
			return bytes;
		}
		
		/// <summary>
		/// Faster table used by the CRC calculator.
		/// </summary>
		public static readonly ulong[] crc64_table = new ulong[] {
			0UL, 4823603603198064275UL, 9647207206396128550UL, 14344283933443513269UL, 
			5274672035359026399UL, 847670339082705484UL, 14759040976900489721UL, 10241823793177474922UL, 
			10549344070718052798UL, 15030250704074698541UL, 1695340678165410968UL, 6158653484774949387UL, 
			15804726273676621153UL, 11071337880091427826UL, 6824194888265062471UL, 2036903512645398228UL, 
			7367177604490692079UL, 2651944067726553980UL, 16419204125234161865UL, 11613757334439845466UL, 
			3390681356330821936UL, 7926053118503640995UL, 12317306969549898774UL, 16726154088988619397UL, 
			17607865585094646865UL, 13162708473643690690UL, 8194994013375312247UL, 3695931686473304036UL, 
			13648389776530124942UL, 18417527692557321757UL, 4073807025290796456UL, 8825348881154370363UL, 
			14734355208981384158UL, 10271039580541631821UL, 5303888135453107960UL, 822984195088142443UL, 
			9604374506261047041UL, 14391664176758772114UL, 47380625301539367UL, 4780770595170139316UL, 
			6781362712661643872UL, 2084283301222999283UL, 15852106237007281990UL, 11028505464239851989UL, 
			1670654249350217407UL, 6187869865390245932UL, 10578560694269006745UL, 15005564104267687178UL, 
			12269926345859042865UL, 16768987096479742114UL, 3433514057002836759UL, 7878672873577829764UL, 
			16389988026750624494UL, 11638443477897467005UL, 7391863372946608072UL, 2622728278751721819UL, 
			4044590402276644751UL, 8850035479350698268UL, 13673076206955870889UL, 18388311311405091898UL, 
			8147614050581592912UL, 3738764100714335683UL, 17650697762308740726UL, 13115328684529279205UL, 
			15709965168302367023UL, 11021966344253216700UL, 6909860770376862729UL, 2095335087373712026UL, 
			10607776270906215920UL, 15115916238825782115UL, 1645968390176284886UL, 6063892853452478021UL, 
			5216239979862816913UL, 762004938812542466UL, 14808413130408695223UL, 10336584279807992612UL, 
			94761250603078734UL, 4872975272980325085UL, 9561541190340278632UL, 14285852213486374907UL, 
			13562725425323287744UL, 18359094313119879763UL, 4168566602445998566UL, 8874722219015798645UL, 
			17657238303940757535UL, 13257468400305012364UL, 8136561383943382329UL, 3610266854770152362UL, 
			3341308498700434814UL, 7831293060043656173UL, 12375739730780491864UL, 16811819059476047563UL, 
			7452841817450123681UL, 2710377314828461874UL, 16324444680414493831UL, 11564384134825822740UL, 
			1621282580641819377UL, 6093108618008534114UL, 10636992411005044695UL, 15091230119249932612UL, 
			6867028114005673518UL, 2142715359940571325UL, 15757345747155659528UL, 10979133309658045851UL, 
			9518708972583580495UL, 14333231979791697372UL, 142141253402664553UL, 4830142882085382394UL, 
			14783726745893216144UL, 10365800689136969987UL, 5245456557503443638UL, 737318311902463013UL, 
			8089180804553289502UL, 3653099890976004493UL, 17700070958701396536UL, 13210088128275084459UL, 
			4139350461810230209UL, 8899408340202190162UL, 13587411233247080167UL, 18329878549100632180UL, 
			16295228101163185824UL, 11589070762272702515UL, 7477528201428671366UL, 2681160907110034709UL, 
			12328359726370364031UL, 16854651450907929836UL, 3384140715920324441UL, 7783913295349006794UL, 
			17796789492404876493UL, 12973186262895182430UL, 8294265019745835499UL, 3597188614796881784UL, 
			13819721540753725458UL, 18246723593521770113UL, 4190670174747424052UL, 8707887697765516199UL, 
			7249714899603402099UL, 2768808468102880224UL, 16248400991498780757UL, 11785088403942012614UL, 
			3291936780352569772UL, 8025325358597240639UL, 12127785706904956042UL, 16915077318774037017UL, 
			10432479959725633826UL, 15147713122803500977UL, 1524009877625084932UL, 6329456346323069591UL, 
			15705454305770282493UL, 11170082187107838830UL, 6635271944638132443UL, 2226424485906433608UL, 
			189522501206157468UL, 4634679410803088911UL, 9745950545960650170UL, 14245012653811987241UL, 
			5445476407655580739UL, 676338306971005648UL, 14876502445374089573UL, 10124960353263198198UL, 
			4215391513593610003UL, 8678706776937023872UL, 13790540925671641653UL, 18271444552530207910UL, 
			8337133204891997132UL, 3549843186494580063UL, 17749444438031597290UL, 13016054137459951737UL, 
			12170653315997410989UL, 16867732534171963454UL, 3244592164593781643UL, 8068192726900473112UL, 
			16273122767886764658UL, 11755906975779290337UL, 7220533709540304724UL, 2793530071884239303UL, 
			6682616997400869628UL, 2183556611878603887UL, 15662586120087312346UL, 11217427617020813641UL, 
			1553190491096487459UL, 6304735387851432112UL, 10407758620342516485UL, 15176894045242543510UL, 
			14905683634900247362UL, 10100238751092381137UL, 5420754629656923748UL, 705519735670536439UL, 
			9793295161182637981UL, 14202145287119436046UL, 146654890503152315UL, 4682024195942093864UL, 
			3242565161283638754UL, 7930564333232481137UL, 12186217236017068228UL, 17000743249723264599UL, 
			7335380351123765565UL, 2827240748300537774UL, 16153640314560107547UL, 11735716164790313608UL, 
			13734056228011347036UL, 18188291445129067215UL, 4285430719881142650UL, 8757259798139230185UL, 
			17846161249714921603UL, 13067947420601767440UL, 8235833358291897765UL, 3511522545606540086UL, 
			5387043107155988493UL, 590673871457609374UL, 14925875833148783915UL, 10219719885873843128UL, 
			284282506805329106UL, 4684052045342640705UL, 9660285764170764788UL, 14186579979835500391UL, 
			15610694155489642931UL, 11120709418076880672UL, 6720936860919424149UL, 2284857304564388358UL, 
			10490913115006887276UL, 15233377424362361855UL, 1474636623804926026UL, 6234696958930763481UL, 
			16178361609106579004UL, 11706535215248140463UL, 7306199781952008986UL, 2851961734412043657UL, 
			12229085463316509411UL, 16953397843693241456UL, 3195220067441434565UL, 7973432182840617302UL, 
			8278700923620460418UL, 3464177731752866065UL, 17798816680404380324UL, 13110814815472245815UL, 
			4310152537884486493UL, 8728078392784608718UL, 13704874997943502459UL, 18213013024491712744UL, 
			9707630858549910483UL, 14143712128616820032UL, 241414281116563189UL, 4731397450835853414UL, 
			14955056402857342732UL, 10194998898151653791UL, 5362321814220069418UL, 619854820462849209UL, 
			1503817855483314797UL, 6209975379031176446UL, 10466191297540353867UL, 15262558828106308056UL, 
			6768281431840648882UL, 2241989909157107745UL, 15567826590698013588UL, 11168054230320002311UL, 
		};
	}
	
	/// <summary>
	/// A control that displays an image and resizes automatically keeping width:height ratio.
	/// </summary>
	public class CustomPictureBox : System.Windows.Forms.Control
	{
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// The internal image being displayed.
		/// </summary>
		private Image image;
		
		/// <summary>
		/// The aspect ratio. The PictureBox will resize to preserve this ratio.
		/// </summary>
		private double ratio;
		
		/// <summary>
		/// Initializes a new instance of the CustomPictureBox class.
		/// </summary>
		public CustomPictureBox()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Gets or sets the image to be displayed.
		/// </summary>
		public Image Image
		{
			get
			{
				return image;
			}
			
			set
			{
				image = value;
				// When the image is set to null the old ratio is kept, but the resize handler
				// ignores it while there is no image.
				if (image != null) {
					ratio = (double) image.Width / (double) image.Height;
				}
				// OnSizeChanged goes through OnResize and raises Resize. The width is therefore
				// recomputed for the new ratio at once, even though the size did not change.
				OnSizeChanged(EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Paints the desired image inside the area occupied by the PictureBox.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			if (image != null) {
				int height = Height;
				int width = Width;
				
				// The image is stretched to the full control size. Only the resize handler keeps
				// it undistorted.
				g.DrawImage(image, 0, 0, width, height);
			}
			
			base.OnPaint(pe);
		}
		
		/// <summary>
		/// Resizes the PictureBox keeping the desired ratio.
		/// </summary>
		void CustomPictureBox_Resize(object sender, EventArgs e)
		{
			// Height drives the size and only the width is adjusted. For example, height 300 at
			// ratio 1.333 gives width 400, truncated. Setting Width raises Resize again, but with
			// the same height the same width results, so the chain stops.
			if (image != null && ratio > 0) {
				Width = (int) (Height * ratio);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CustomPictureBox
			// 
			this.Resize += new System.EventHandler(this.CustomPictureBox_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// TabControl that allows tabs to be dragged.
	/// </summary>
	[ToolboxBitmap(typeof(DraggableTabControl))]
	public class DraggableTabControl : TabControl
	{
		private System.ComponentModel.Container components = null;
		private TabPage currentlySelected = null;
		private TabPage previouslySelected = null;
		
		/// <summary>
		/// Create a new DraggableTabControl.
		/// </summary>
		public DraggableTabControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Initialization of the TabControl.
		/// </summary>
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// Implements "drag-over" event handler. Moves the dragged tab to the position under the cursor.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			
			// Drag coordinates arrive in screen coordinates, so they are converted to client
			// coordinates before hit-testing the tab rectangles.
			Point pt = new Point(e.X, e.Y);
			pt = PointToClient(pt);
			
			TabPage page = GetTabPageAt(pt);
			if (page != null) {
				TabPage draggedTab = null;
				// Both accepted formats are cast to TabPage. Data stored under the named format
				// must therefore be a TabPage, or the cast throws InvalidCastException.
				if (e.Data.GetDataPresent(typeof(TabPage))) {
					draggedTab = (TabPage) e.Data.GetData(typeof(TabPage));
				} else if (e.Data.GetDataPresent("DrareNo.SETLINE2.ActivityTab")) {
					draggedTab = (TabPage) e.Data.GetData("DrareNo.SETLINE2.ActivityTab");
				}
				
				if (draggedTab != null) {
					e.Effect = DragDropEffects.Move;
					
					int curIndex = FindIndex(draggedTab);
					int destIndex = FindIndex(page);
					
					// Equal indices mean the cursor is over the dragged tab itself. Skipping this
					// case avoids rebuilding the tabs on every drag-over event.
					if (curIndex != destIndex) {
						// The dragged tab is left out and then inserted at the target's index, so
						// it lands where the target was. For example, with tabs A B C D, dragging
						// A over C gives B C A D, and dragging D over B gives A D B C.
						ArrayList pages = new ArrayList();
						for (int i = 0; i < TabPages.Count; i++) {
							if (i != curIndex)
								pages.Add(TabPages[i]);
						}
						pages.Insert(destIndex, draggedTab);
						
						// Rebuilding the collection changes the selection, so the dragged tab is
						// selected again afterwards.
						TabPages.Clear();
						TabPages.AddRange((TabPage[]) pages.ToArray(typeof(TabPage)));
						
						SelectedTab = draggedTab;
					}
				}
			} else {
				// When the cursor is over a tab but the data is not recognised, Effect is left as
				// it was.
				e.Effect = DragDropEffects.None;
			}
		}
		
		/// <summary>
		/// Implements a OnMouseDown event handler. Called to initiate drag operation.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			if (e.Button == MouseButtons.Left) {
				Point pt = new Point(e.X, e.Y);
				TabPage tab = GetTabPageAt(pt);
				if (tab != null) {
					// DoDragDrop does not return until the drag ends. Every left press on a tab
					// goes through the drag loop, even a plain click.
					DoDragDrop(tab, DragDropEffects.All);
				}
			}
		}
		
		/// <summary>
		/// Get the TabPage containing a particular point on the TabControl.
		/// </summary>
		private TabPage GetTabPageAt(Point pt)
		{
			TabPage page = null;
			for (int i = 0; i < TabPages.Count; i++) {
				Rectangle rect = GetTabRect(i);
				if (rect.Contains(pt)) {
					page = TabPages[i];
					break;
				}
			}
			return page;
		}
		
		/// <summary>
		/// Locate the index of the particular page.
		/// </summary>
		private int FindIndex(TabPage page)
		{
			for (int i = 0; i < TabPages.Count; i++) {
				if (TabPages[i] == page)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// If set, hides this TabControl's visual appearance, posing as just a control for switching between TabPages.
		/// </summary>
		public bool Tabless {
			set {
				// Passing false restores nothing; the earlier appearance values stay in place.
				if (value) {
					Appearance = TabAppearance.Buttons;
					SizeMode = TabSizeMode.Fixed;
					// A zero width and a height of 1 with fixed sizing collapse the tab strip, so
					// only the pages show.
					ItemSize = new Size(0, 1);
					Alignment = TabAlignment.Top;
				}
			}
		}
		
		protected override void OnSelected(TabControlEventArgs e)
		{
			// The page selected until now becomes the previous one, which PreviouslySelected
			// returns, and the page being selected now the current one.
			previouslySelected = currentlySelected;
			currentlySelected = e.TabPage;
			base.OnSelected(e);
		}
		
		/// <summary>
		/// Returns the page selected before the last selection, or null if none was.
		/// </summary>
		public TabPage PreviouslySelected {
			get {
				return previouslySelected;
			}
		}
	}
	
	/// <summary>
	/// Implements a fair mutex lock, in a more .NET-friendly, C#-style mannner.
	/// </summary>
	public class FairMutex
	{
		/// <summary>
		/// Debug output on?
		/// </summary>
		private bool DEBUG_OUTPUT = false;
		
		/// <summary>
		/// Thread to lock table.
		/// </summary>
		private readonly Hashtable threadsAndLocks = new Hashtable ();
		
		/// <summary>
		/// Ordered list of threads; the mutex is fair in the sense that it respects their arrival order.
		/// </summary>
		private readonly System.Collections.Generic.List<Thread> orderedThreads = new System.Collections.Generic.List<Thread> ();
		
		/// <summary>
		/// Local lock.
		/// </summary>
		private readonly object outerLock = new object ();
		
		/// <summary>
		/// Lock objects that might be in the Wait list.
		/// Used to prevent other threads from being woken up all of a sudden.
		/// </summary>
		private readonly System.Collections.Generic.List<object> activeLocks = new System.Collections.Generic.List<object> ();
		
		/// <summary>
		/// Thread that should be in the critical section.
		/// </summary>
		private Thread threadInCriticalSection = null;
		
		/// <summary>
		/// Reentrancy counter.
		/// </summary>
		private int reentrancyCounter = 0;
		
		/// <summary>
		/// Indicates the mutex has been destroyed.
		/// </summary>
		private bool hasBeenClosed = false;
		
		/// <summary>
		/// Blocks the current thread until it can enter the critical section
		/// </summary>
		public void WaitOne()
		{
			WaitOne (-1);
		}
		
		/// <summary>
		/// Blocks the current thread until it can enter the critical section, or timeout.
		/// </summary>
		public bool WaitOne(int millisecondsTimeout)
		{			
			// Enter and Exit are used instead of a lock block because the waiting branch must
			// release outerLock while it already holds thrLock.
			Monitor.Enter(outerLock);
			if (hasBeenClosed) {
				if (DEBUG_OUTPUT) {
					Console.WriteLine ("The mutex has been closed");
				}
				Monitor.Exit (outerLock);
				return false;
				
			}
			
			Thread currentThread = Thread.CurrentThread;
			
			// Each thread has an associated "lock" object, used to wake it up
			object thrLock = threadsAndLocks [currentThread];
			if (thrLock == null) {
				
				thrLock = new object ();
				threadsAndLocks [currentThread] = thrLock;
				
			}
			
			// Threads join the queue on their first call. After that they keep their position
			// until they are woken or die.
			if (!orderedThreads.Contains (currentThread))
				orderedThreads.Add (currentThread);
			
			if (threadInCriticalSection == null) {
				
				// If the mutex was free, immediately return
				if (DEBUG_OUTPUT) {
					Console.WriteLine ("Thread \"{0}\" will enters the critical section", currentThread.Name);
				}
				threadInCriticalSection = currentThread;
				reentrancyCounter = 1;
				
				Monitor.Exit (outerLock);
				
				return true;
				
			} else if (currentThread == threadInCriticalSection) {
				
				// If the thread that requests the mutex is the same as the one currently
				// in the critical section, increase the counter and return
				if (DEBUG_OUTPUT) {
					Console.WriteLine ("Thread \"{0}\" re-enters the critical section", currentThread.Name);
				}
				reentrancyCounter ++;
				
				Monitor.Exit (outerLock);
				
				return true;
				
			} else {
				
				// If the mutex is busy, sleep until it is free (or the timeout has been reached)
				
				activeLocks.Add (thrLock);
				
				bool acquired;
				// thrLock is taken before outerLock is released. A releaser needs thrLock to call
				// Pulse, so it cannot pulse until this thread is inside Monitor.Wait, and the
				// pulse cannot be lost. outerLock is taken again only once thrLock is let go, as a
				// releaser holding outerLock may be waiting for thrLock.
				lock (thrLock) {
					
					if (DEBUG_OUTPUT) {
						Console.WriteLine ("Thread \"{0}\" waits for entering the critical section", currentThread.Name);
					}
					
					// (Outer) mutex critical section ends here
					Monitor.Exit (outerLock);
					
					try {
						
						// Go to sleep, maybe for a while
						Monitor.Wait (thrLock, millisecondsTimeout);
						
					} catch (ThreadAbortException) {
						
						// The thread leaves the waiters and, if it had been made the owner, passes
						// ownership on before rethrowing, so an abort does not leave the mutex
						// assigned to this thread nor take it from the thread inside.
						lock (outerLock) {
							activeLocks.Remove (thrLock);
							
							if (threadInCriticalSection == currentThread)
								WakeupNextThread();
						}
						
						throw;
					}
					
				}
				
				Monitor.Enter (outerLock);
				
				// A release that chose this thread just as its wait timed out still made it the
				// owner, so ownership, not the wait's result, says whether it got the mutex.
				acquired = threadInCriticalSection == currentThread;
				
				// Once the mutex is closed, the call returns false even if this thread was pulsed.
				if (hasBeenClosed) {
					acquired = false;
					if (DEBUG_OUTPUT) {
						Console.WriteLine ("The mutex has been closed");
					}
				} else if (acquired) {
					if (DEBUG_OUTPUT) {
						Console.WriteLine ("Thread \"{0}\" has been granted access to the critical section", currentThread.Name);
					}
					// WakeupNextThread already made this thread the owner. Here the count restarts
					// at 1 for the new hold.
					threadInCriticalSection = currentThread;
					reentrancyCounter = 1;
				} else {
					if (DEBUG_OUTPUT) {
						Console.WriteLine ("Thread \"{0}\" has been denied access to the critical section", currentThread.Name);
					}
				}
				
				// From here on WakeupNextThread no longer considers this thread.
				activeLocks.Remove (thrLock);
				
				Monitor.Exit (outerLock);
				
				return acquired;
				
			}
		}
		
		/// <summary>
		/// Wakes up the next thread waiting in the list.
		/// To be called only in states where at least one thread might be sleeping.
		/// Must be called with the outer lock held.
		/// </summary>
		private void WakeupNextThread()
		{
			bool nothingWoken = true;
			
			foreach (Thread thr in orderedThreads) {
				
				object thrLock = threadsAndLocks [thr];
				
				// Only threads that are currently waiting can be woken up.
				if (!activeLocks.Contains(thrLock)) {
					continue;
				}
				
				
				// Put this thread in the end of the queue.
				orderedThreads.Remove (thr);
				// Moving the thread changes the list being enumerated. The break below must follow
				// directly, because any further step of the foreach throws
				// InvalidOperationException.
				orderedThreads.Add (thr);
				
				// Wake up this thread
				lock (thrLock) {
					if (DEBUG_OUTPUT) {
						Console.WriteLine ("Thread \"{0}\" will be  woken up", thr.Name);
					}
					
					// Ownership goes to the woken thread before it runs. A thread calling WaitOne
					// in the meantime sees the mutex as busy and queues instead of cutting in.
					threadInCriticalSection = thr;
					nothingWoken = false;
					Monitor.Pulse (thrLock);
				}
				break;
				
			} // foreach ordered thread
			
			
			if (nothingWoken) {
				// No thread is waiting, so the mutex becomes free.
				threadInCriticalSection = null;
			}
		}

		
		/// <summary>
		/// Releases the mutex, allowing the next thread to run.
		/// </summary>
		public void ReleaseMutex()
		{
			lock (outerLock) {
				
				// Pruning on every release keeps the tables from growing with each thread that
				// ever called WaitOne.
				RemoveDeadThreads ();
				
				Thread currentThread = Thread.CurrentThread;
				
				// A release by a thread that does not own the mutex is ignored without an
				// exception.
				if (currentThread != threadInCriticalSection) {
					if (hasBeenClosed) {
						if (DEBUG_OUTPUT) {
							Console.WriteLine ("The mutex has been closed");
						}
					} else {
						if (DEBUG_OUTPUT) {
							Console.WriteLine ("Thread \"{0}\" does not own the critical section", currentThread.Name);
						}
					}
					return;
				}
				
				if (DEBUG_OUTPUT) {
					Console.WriteLine ("Thread \"{0}\" leaves to the critical section ({1})", currentThread.Name, reentrancyCounter);
				}
				
				reentrancyCounter --;
				// Only the outermost release hands the mutex on. For example, after WaitOne twice
				// and ReleaseMutex once, the count is 1 and the mutex is still owned.
				if (reentrancyCounter == 0) {
					
					WakeupNextThread ();
					
				}
			}
		}
		
		/// <summary>
		/// Removes from the queues all threads that are not alive anymore.
		/// </summary>
		private void RemoveDeadThreads()
		{
			System.Collections.Generic.List<Thread> deadThreads = new System.Collections.Generic.List<Thread>();
			// Dead threads are collected first, because removing keys while enumerating the
			// Hashtable throws.
			foreach (Thread thr in threadsAndLocks.Keys) {
				if (!thr.IsAlive) {
					deadThreads.Add(thr);
				}
			}
			
			foreach (Thread thr in deadThreads) {
				object thrLock = threadsAndLocks [thr];
				
				threadsAndLocks.Remove (thr);
				orderedThreads.Remove (thr);
				activeLocks.Remove (thrLock);
			
			}
		}
	}
}
