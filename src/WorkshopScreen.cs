/*
 * Runs the weapon-building screen while GameController focus is Workshop. Enter resets it to
 * weapon 0 and centres it. OnGUI draws a scrolling part list, tooltips, the assembled parts and
 * the ability bindings. Update fades icons, moves the held part and turns its connector with A and
 * D. Buying a part appends it to the current weapon's part list and starts a drag; releasing it
 * unattached sells it back at full cost. Attaching works in two steps: DrawWeaponAssembly sets
 * attachingPart while the mouse is over a free connector, and the next Update's MoveDraggingPart
 * uses it to snap the part and then clears it.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using BooLang = Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class WorkshopScreen : MonoBehaviour
{
	/// <summary>
	/// Taken from the same object in Awake; its focus and inGame flags gate Update and OnGUI.
	/// </summary>
	GameController control;
	
	public Texture notInStockTex;
	public Texture connectorTex;
	public Texture lockedTex;
	public Texture background;
	public Texture assemblyBackground;
	/// <summary>
	/// Sizes in pixels; the background is centred on the screen.
	/// </summary>
	public Vector2 backgroundSize=new Vector2(1.0f,1.0f);
	public Vector2 assemblyBackgroundSize=new Vector2(1.0f,1.0f);
	
	/// <summary>
	/// Indexed by a part's abilityButton, which DrawWeaponAbilities only sets to 0 or 1.
	/// </summary>
	public Texture[] mouseButtonTextures;
	
	public GUIStyle creditsStyle;
	
	public GUIStyle partToolTipNameStyle;
	public GUIStyle partToolTipDescStyle;
	
	public GUIStyle partIconStyle;
	public GUIStyle partIconGoldStyle;
	public GUIStyle partIconCostStyle;
	public GUIStyle partIconQuantityStyle;
	
	public GUIStyle abilityButtonStyle;
	
	//Variables
	
	int partsPanelWidth=180;
	/// <summary>
	/// Height in pixels of one row in the part list; it also sets the scroll content height.
	/// </summary>
	int partsPanelIconsHeight=100;
	/// <summary>
	/// Fade per second; an addedTransparency of 1 reaches zero after about 1.8 seconds.
	/// </summary>
	float addedTextureFade=0.55f;
	
	/// <summary>
	/// One entry per part type, created in Awake to match the parts array length.
	/// </summary>
	WorkshopPartIcon[] partIcons;
	/// <summary>
	/// Fraction of a row the part image fills: 0.8 of 180x100 gives a 144x80 image with 18 and 10
	/// pixel margins.
	/// </summary>
	float partIconScale=0.8f;
	
	Vector2 partsPanelScrollPos=Vector2.zero;
	
	//Weapon
	
	public int weapon=-1;
	public WeaponConfig weaponConfig;
	public List<WeaponPartConfig> weaponParts;
	
	/// <summary>
	/// Index into weaponParts of the part held by the mouse, or -1 when nothing is held.
	/// </summary>
	public int draggingPart=-1;
	public WeaponPartConfig draggingPartConfig;
	/// <summary>
	/// Which connector of the held part's type meets the target; A and D cycle it.
	/// </summary>
	public int draggingConnector=0;
	public bool draggingAttached;
	
	/// <summary>
	/// Free connector under the mouse, set during OnGUI and cleared once MoveDraggingPart uses it.
	/// </summary>
	public int attachingPart=-1;
	public int attachingConnector=0;
	/// <summary>
	/// Position along the target connector, from 0 at its start to 1 at its end.
	/// </summary>
	public float attachingSlide=0.5f;
	
	/// <summary>
	/// Pixels per assembly unit; ResetState sets it to 40.
	/// </summary>
	float assemblyScale=50;
	/// <summary>
	/// Offset in assembly units, added to part positions before scaling, that places the weapon on
	/// screen.
	/// </summary>
	Vector2 assemblyScroll=Vector2.zero;
	
	/// <summary>
	/// Part under the mouse; the assembly reads it on the next GUI pass to dim every other part.
	/// </summary>
	public int partHighlighted=-1;
	
	//Event Methods
	
	public virtual void Awake ()
	{
		this.control=(GameController)this.GetComponent(typeof(GameController));
		// The array is sized from the WeaponPartsManager on this same object.
		this.partIcons=(new WorkshopPartIcon[((WeaponPartsManager)this.GetComponent(typeof(WeaponPartsManager))).parts.Length]);
		for (int i=0; i < this.partIcons.Length; ++i)
		{
			this.partIcons[i]=(new WorkshopPartIcon());
		}
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (this.control.focus == GameFocus.Workshop && this.weapon >= 0)
		{
			for (int i=0; i < this.partIcons.Length; ++i)
			{
				// Icon highlights fade linearly; once the value is at or below zero it is clamped
				// to zero.
				if (this.partIcons[i].addedTransparency > 0)
				{
					this.partIcons[i].addedTransparency=this.partIcons[i].addedTransparency - (this.addedTextureFade * Time.deltaTime);
				}
				else
				{
					this.partIcons[i].addedTransparency=0;
				}
			}
			
			if (this.draggingPart >= 0)
			{
				// Runs every frame while a part is held, so the part follows the mouse or snaps to
				// a target connector.
				this.draggingAttached=this.MoveDraggingPart();
				if (Input.GetMouseButtonUp(0))
				{
					// Releasing a part that is not attached sells it back. Because it is removed
					// from the list, the indices of later parts shift down by one.
					if (!this.draggingAttached)
					{
						this.SellPart(this.draggingPart);
					}
					this.SetDraggingPart(-1);
					// Recentres after every drop, since the weapon's bounds may have changed.
					this.CenterWeapon();
				}
			}
			
			if (this.draggingPart >= 0)
			{
				int numConnectors=this.control.parts.parts[this.draggingPartConfig.type].connectors.Length;
				if (Input.GetKeyDown("a"))
				{
					// Wraps downward; with 3 connectors, 0 becomes -1 + 3 = 2, and pressing D from
					// 2 gives (2 + 1) % 3 = 0.
					this.draggingConnector=(this.draggingConnector - 1 < 0 ? this.draggingConnector - 1 + numConnectors : this.draggingConnector - 1) % numConnectors;
				}
				else
				{
					if (Input.GetKeyDown("d"))
					{
						this.draggingConnector=(this.draggingConnector + 1) % numConnectors;
					}
				}
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		// Drawing needs the same conditions as Update, plus inGame.
		if (this.control.inGame && this.control.focus == GameFocus.Workshop && this.weapon >= 0)
		{
			//Background
			
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"Testeroo");
			
			// Draws the assembly background centred, using its configured pixel size.
			GUI.DrawTexture(new Rect(Screen.width / 2 - this.assemblyBackgroundSize.x / 2,Screen.height / 2 - this.assemblyBackgroundSize.y / 2,this.assemblyBackgroundSize.x,this.assemblyBackgroundSize.y),this.assemblyBackground,ScaleMode.ScaleToFit);

			//Parts Panel
			
			WeaponPartInfo[] parts=this.control.parts.parts;
			
			// Adds 18 pixels of width for the scrollbar. The content height counts every part,
			// listed or not.
			this.partsPanelScrollPos=GUI.BeginScrollView(new Rect(0,0,this.partsPanelWidth + 18,Screen.height),this.partsPanelScrollPos,new Rect(0,0,this.partsPanelWidth,this.partsPanelIconsHeight * parts.Length));
			
			// Counts only listed parts, so visible rows pack without gaps.
			int drawIconY=0;
			for (int i=0; i < parts.Length; ++i)
			{
				if (parts[i].listed)
				{
					//Icon
					
					GUI.BeginGroup(new Rect(0,drawIconY * this.partsPanelIconsHeight,this.partsPanelWidth,this.partsPanelIconsHeight));
					
					bool partIconTriggered;
					
					GUIStyle partIconStyleUsed=(parts[i].isGold ? this.partIconGoldStyle : this.partIconStyle);
					
					// Unlocked parts can be bought; locked ones only offer an unlock.
					if (this.control.state.partsUnlocked[i])
					{
						// RepeatButton fires on every GUI pass while held, but DraggedPartIcon
						// returns once a drag has begun, so holding it buys one part. The tooltip
						// "item i" carries the part index to the hover code below.
						partIconTriggered=GUI.RepeatButton(new Rect(0,0,this.partsPanelWidth,this.partsPanelIconsHeight),new GUIContent(string.Empty,"item " + i.ToString()),partIconStyleUsed);
						
						if (partIconTriggered)
						{
							this.DraggedPartIcon(i);
						}
						
						// Shows the price in red when the player cannot afford it; the colour is
						// reset to white after the label.
						if (parts[i].cost > this.control.state.credits)
						{
							GUI.contentColor=Color.red;
						}
						
						GUI.Label(new Rect(5.0f,this.partsPanelIconsHeight - 20,this.partsPanelWidth,20),"$" + parts[i].cost.ToString(),partIconCostStyle);
					}
					else
					{
						// A plain Button fires once per click, so one click tries one unlock.
						partIconTriggered=GUI.Button(new Rect(0,0,this.partsPanelWidth,this.partsPanelIconsHeight),new GUIContent(string.Empty,"item " + i.ToString()),partIconStyleUsed);
						
						if (partIconTriggered)
						{
							this.ClickedPartIcon(i);
						}
						
						GUI.DrawTexture(new Rect(this.partsPanelWidth * (1.0f - this.partIconScale) * 0.5f,this.partsPanelIconsHeight * (1.0f - this.partIconScale) * 0.5f,this.partsPanelWidth * this.partIconScale,this.partsPanelIconsHeight * this.partIconScale),parts[i].image,ScaleMode.ScaleToFit,true,1.0f);
						
						if (parts[i].unlockCost > this.control.state.credits)
						{
							GUI.contentColor=Color.red;
						}
						
						GUI.Label(new Rect(5.0f,this.partsPanelIconsHeight - 20,this.partsPanelWidth,20),"unlock $" + parts[i].unlockCost.ToString(),partIconCostStyle);
					}
					
					GUI.contentColor=Color.white;
					
					// Draws the part image centred in the row, scaled by partIconScale.
					GUI.DrawTexture(new Rect(this.partsPanelWidth * (1.0f - this.partIconScale) * 0.5f,this.partsPanelIconsHeight * (1.0f - this.partIconScale) * 0.5f,this.partsPanelWidth * this.partIconScale,this.partsPanelIconsHeight * this.partIconScale),parts[i].image,ScaleMode.ScaleToFit,true,1.0f);
					
					GUI.EndGroup();
					++drawIconY;
				}
			}
			
			GUI.EndScrollView();
			
			// Tooltips appear only when nothing is being dragged.
			if (this.draggingPart < 0 && GUI.tooltip.StartsWith("item "))
			{
				// The substring keeps the leading space, for example " 12" from "item 12", which
				// int.Parse still reads as 12.
				int hoverIndex=int.Parse(GUI.tooltip.Substring(GUI.tooltip.IndexOf(" ")));
				
				// The tooltip box sits right of the panel and is centred on the mouse height.
				// Input.mousePosition counts y from the bottom, so it is flipped, and the top is
				// clamped to 0.
				GUI.BeginGroup(new Rect(this.partsPanelWidth,Mathf.Max(0,Screen.height - Input.mousePosition.y - 75.0f),300,150));
				
				GUI.Box(new Rect(0,0,300,150),string.Empty);
				
				GUI.Label(new Rect(15.0f,15.0f,200,30),parts[hoverIndex].name,this.partToolTipNameStyle);
				
				GUI.Label(new Rect(15.0f,40.0f,270,80),parts[hoverIndex].description,this.partToolTipDescStyle);
				
				GUI.EndGroup();
			}
			
			//Weapon Assembly
			
			this.DrawWeaponAssembly();
			
			//Weapon Abilities
			
			GUI.BeginGroup(new Rect(Screen.width - 200,150,200,400));
			// Drawn inside a 200-pixel group at the right edge, starting 150 pixels down.
			this.DrawWeaponAbilities();
			GUI.EndGroup();
		}
	}
	
	//Main Methods
	
	public virtual void DrawPartIcon ()
	{
	}
	
	/// <summary>
	/// Appends part types 0, 1 and 3 in a vertical stack at y 0, 2.15 and 4.41; weaponParts must
	/// already be a list.
	/// </summary>
	public virtual void CreateStartingWeapon ()
	{
		Vector2 crossPos=Vector2.zero;
		
		WeaponPartConfig partConfig=new WeaponPartConfig();
		partConfig.type=0;
		partConfig.pos=crossPos;
		this.weaponParts.Add(partConfig);
		
		partConfig=new WeaponPartConfig();
		partConfig.type=1;
		partConfig.pos=crossPos + new Vector2(0.0f,2.15f);
		this.weaponParts.Add(partConfig);
		
		partConfig=new WeaponPartConfig();
		partConfig.type=3;
		partConfig.pos=crossPos + new Vector2(0.0f,4.41f);
		this.weaponParts.Add(partConfig);
	}
	
	/// <summary>
	/// Draws one 32-pixel row for each part whose type has an ability; abilitiesDrawn packs the
	/// rows. The row index i in the tooltip is the part's index in weaponParts.
	/// </summary>
	public virtual void DrawWeaponAbilities ()
	{
		WeaponPartInfo[] parts=this.control.parts.parts;
		
		int abilitiesDrawn=0;
		for (int i=0; i < this.weaponParts.Count; ++i)
		{
			WeaponPartConfig partConfig=this.weaponParts[i];
			WeaponPartInfo partInfo=parts[partConfig.type];
			
			if (partInfo.hasAbility)
			{
				string abilityInputName="ability " + i;
				string abilityPromptText=partInfo.abilityName + " : ";
				
				Rect promptRect=new Rect(0,abilitiesDrawn * 32,200,32);

				GUI.Label(promptRect,new GUIContent(abilityPromptText,abilityInputName));
				
				GUI.DrawTexture(new Rect(promptRect.x + 160.0f,promptRect.y,25,25),this.mouseButtonTextures[partConfig.abilityButton]);
				
				//Hover Logic
				
				if (promptRect.Contains(GUIUtility.ScreenToGUIPoint(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))))
				{
					// Hovering an ability row highlights its part, so the assembly dims the other
					// parts on the next GUI pass.
					partHighlighted=i;
					
					if (Event.current.type==EventType.MouseDown && Event.current.button <= 1)
					{
						// Only the left (0) and right (1) mouse buttons are accepted, which keeps
						// abilityButton inside mouseButtonTextures.
						partConfig.abilityButton=Event.current.button;
					}
				}
				
				++abilitiesDrawn;
			}
		}
	}
	
	/// <summary>
	/// Draws each part under its own matrix: translate to (pos + scroll) * scale, with y flipped
	/// because positions count up from the bottom, then rotate by the part's rotation. For example,
	/// pos (0,2), scroll (10,5) and scale 40 give x 400 and y Screen.height - 280. The same pass
	/// records hover, starts drags and detects connector targets.
	/// </summary>
	public virtual void DrawWeaponAssembly ()
	{
		WeaponPartInfo[] parts=this.control.parts.parts;
		Matrix4x4 guiMatrix=GUI.matrix;
		
		int prevPartHighlighted=partHighlighted;
		// Cleared so only a part hovered on this pass, or a hovered ability row, sets it again.
		partHighlighted=-1;
		
		//Draw Parts
		
		for (int i=0; i < this.weaponParts.Count; ++i)
		{
			WeaponPartConfig partConfig=this.weaponParts[i];
			WeaponPartInfo partInfo=parts[partConfig.type];
			
			// Restored for each part so the transforms do not add up from one part to the next.
			GUI.matrix=guiMatrix;
			
			GUI.matrix*=Matrix4x4.TRS(new Vector3((partConfig.pos.x + this.assemblyScroll.x) * this.assemblyScale,Screen.height - (partConfig.pos.y + this.assemblyScroll.y) * this.assemblyScale,0),Quaternion.Euler(0.0f,0.0f,partConfig.rotation),Vector3.one);
			
			Rect partRect=new Rect(partInfo.area.x * this.assemblyScale,partInfo.area.y * this.assemblyScale,parts[partConfig.type].area.width * this.assemblyScale,partInfo.area.height * this.assemblyScale);
			
			if (this.draggingPart < 0 && partRect.Contains(Event.current.mousePosition))
			{
				partHighlighted=i;
			}
			
			// With a part highlighted on the previous pass, every other part is drawn at 70% grey.
			if (prevPartHighlighted >= 0 && prevPartHighlighted != i)
			{
				GUI.color=new Color(0.7f,0.7f,0.7f,1.0f);
			}
			
			GUI.DrawTexture(partRect,parts[partConfig.type].image);
			
			GUI.color=Color.white;
			
			Matrix4x4 partGUIMatrix=GUI.matrix;
			
			//Drag Logic
			
			if (i > 0 && this.draggingPart < 0 && Event.current.type==EventType.MouseDown && partRect.Contains(Event.current.mousePosition))
			{
				this.SetDraggingPart(i);
			}
			
			//Draw Connectors
			
			for (int j=0; j < partInfo.connectors.Length; ++j)
			{
				WeaponPartConnector connector=partInfo.connectors[j];
				
				GUI.matrix=partGUIMatrix;
				
				Vector2 dirVector=connector.posB - connector.posA;
				Quaternion dirQuat=Quaternion.LookRotation(Vector3.forward,dirVector.normalized) * Quaternion.Euler(0.0f,0.0f,90.0f);
				// The connector's frame starts at posA and turns so its x axis runs from posA
				// toward posB.
				GUI.matrix*=Matrix4x4.TRS(new Vector3(connector.posA.x,connector.posA.y,0) * this.assemblyScale,dirQuat,Vector3.one);
				
				//Connector Draw
				
				if (partConfig.connected[j] == -1)
				{
					// partRect is reused as the connector's hit area; only unconnected
					// connectors get one, and only they are hit-tested below.
					partRect=new Rect(0,-61.0f,dirVector.magnitude * this.assemblyScale,61.0f);
					
					GUI.DrawTexture(partRect,this.connectorTex);
				}
				
				//Connector Highlight
				
				if (this.draggingPart != i && this.draggingPart > 0 && partConfig.connected[j] == -1 && partRect.Contains(Event.current.mousePosition))
				{
					this.attachingPart=i;
					this.attachingConnector=j;
					// Mouse x in the connector frame divided by its width gives 0 to 1; for
					// example, 30 pixels into a 120-pixel connector gives 0.25.
					this.attachingSlide=Event.current.mousePosition.x / partRect.width;
				}
			}
		}
		
		// Restores the matrix so later GUI drawing is untransformed.
		GUI.matrix=guiMatrix;
	}
	
	/// <summary>
	/// Ignored while a part is held. Buying needs a loaded weapon and credits at least equal to the
	/// cost.
	/// </summary>
	public virtual void DraggedPartIcon (int index)
	{
		if (this.draggingPart >= 0)
		{
			return;
		}
		
		bool canPurchase=this.weapon >= 0 && this.control.parts.parts[index].cost <= this.control.state.credits;
		
		if (canPurchase)
		{
			this.PurchasePart(index);
		}
	}
	
	/// <summary>
	/// The new part keeps its default position, and MoveDraggingPart places it from the next Update
	/// on.
	/// </summary>
	public virtual void PurchasePart (int index)
	{
		(this.control.state.credits)-=this.control.parts.parts[index].cost;
		WeaponPartConfig newPartConfig=new WeaponPartConfig();
		newPartConfig.type=index;
		this.weaponParts.Add(newPartConfig);
		this.SetDraggingPart(this.weaponParts.Count - 1);
	}
	
	/// <summary>
	/// Only locked parts whose unlock cost the player can afford are unlocked.
	/// </summary>
	public virtual void ClickedPartIcon (int index)
	{
		bool canUnlock=!this.control.state.partsUnlocked[index] && this.control.parts.parts[index].unlockCost <= this.control.state.credits;
		
		if (canUnlock)
		{
			this.UnlockPart(index);
		}
	}
	
	public virtual void UnlockPart (int index)
	{
		(this.control.state.credits)-=this.control.parts.parts[index].unlockCost;
		this.control.state.partsUnlocked[index]=true;
	}
	
	/// <summary>
	/// Refunds the full purchase cost of the part's type.
	/// </summary>
	public virtual void SellPart (int index)
	{
		int type=this.weaponParts[index].type;
		this.weaponParts.RemoveAt(index);
		(this.control.state.credits)+=this.control.parts.parts[type].cost;
	}
	
	/// <summary>
	/// Makes weapon index the current one, so later edits change that weapon's part list.
	/// </summary>
	public virtual void ChangeWeapon (int index)
	{
		//Set weapon vars based on new weapon.
		
		this.weapon=index;
		this.weaponConfig=this.control.state.weapons[this.weapon];
		this.weaponParts=this.weaponConfig.parts;
	}
	
	/// <summary>
	/// The connector choice always restarts at 0. Passing -1 leaves draggingPartConfig pointing at
	/// the last part.
	/// </summary>
	public virtual void SetDraggingPart (int index)
	{
		this.draggingPart=index;
		this.draggingConnector=0;
		if (this.draggingPart >= 0)
		{
			this.draggingPartConfig=this.weaponParts[this.draggingPart];
		}
	}
	
	/// <summary>
	/// While a target connector is set, the held part snaps to it. Its chosen connector is moved to
	/// the anchor connector's start, rotated with the anchor part's rotation. The part is then
	/// turned so the two connectors line up and slid along the anchor connector. Without a target,
	/// the part follows the mouse. Returns whether the part is attached on this frame.
	/// </summary>
	public virtual bool MoveDraggingPart ()
	{
		bool isAttached=false;
		
		WeaponPartInfo[] parts=this.control.parts.parts;
		
		if (this.draggingPart >= 0 && this.attachingPart >= 0)
		{
			WeaponPartConfig anchorPartConfig=this.weaponParts[this.attachingPart];
			WeaponPartInfo anchorPart=parts[anchorPartConfig.type];
			
			WeaponPartInfo draggingPart=parts[this.draggingPartConfig.type];
			
			Vector2 dragConnectorRelativePos=draggingPart.connectors[this.draggingConnector].posA;
			Vector2 anchorConnectorRelativePos=Helper.RotateAroundPoint(anchorPart.connectors[this.attachingConnector].posA,Vector2.zero,- anchorPartConfig.rotation);
			Vector2 anchorConnectorRelativeEndPos=Helper.RotateAroundPoint(anchorPart.connectors[this.attachingConnector].posB,Vector2.zero,- anchorPartConfig.rotation);
			
			this.draggingPartConfig.pos=(anchorPartConfig.pos + anchorConnectorRelativePos) + new Vector2(- dragConnectorRelativePos.x,dragConnectorRelativePos.y);
			
			Vector2 connectionAlignmentDir=anchorConnectorRelativeEndPos - anchorConnectorRelativePos;
			
			Vector2 connectorAlignmentDir=draggingPart.connectors[this.draggingConnector].posB - draggingPart.connectors[this.draggingConnector].posA;
			
			// Crossing the z axis with the negated connector direction gives a vector
			// perpendicular to it in the plane, used as the reference for both angles.
			Vector2 baseDir=(Vector2)Vector3.Cross(new Vector3(0,0,1),- connectorAlignmentDir);
			
			float rot=Helper.AngleBetween(baseDir,connectionAlignmentDir.normalized);
			
			rot+=Helper.AngleBetween(baseDir,connectorAlignmentDir.normalized);
			
			this.draggingPartConfig.rotation=rot + 180.0f;
			
			// Rotates the placed position around the joint point by the same angle, so the
			// connector stays on the anchor.
			this.draggingPartConfig.pos=Helper.RotateAroundPoint(this.draggingPartConfig.pos,anchorPartConfig.pos + anchorConnectorRelativePos,- rot + 180.0f);
			
			// Slides by attachingSlide times the length difference: an anchor connector of 3, a
			// held connector of 1 and a slide of 0.25 move the part 0.5 units along the anchor.
			this.draggingPartConfig.pos=this.draggingPartConfig.pos + connectionAlignmentDir.normalized * this.attachingSlide * (connectionAlignmentDir.magnitude - connectorAlignmentDir.magnitude);
			
			// Cleared so the snap lasts only while OnGUI keeps finding the mouse over a connector.
			this.attachingPart=-1;
			
			isAttached=true;
		}
		else
		{
			// Mouse pixels divided by the scale, minus the scroll, inverts the draw transform:
			// mouse (400,280), scale 40 and scroll (10,5) give (0,2).
			this.draggingPartConfig.pos=(Vector2)((Input.mousePosition * (1.0f / this.assemblyScale)) - (Vector3)this.assemblyScroll);
		}
		
		return isAttached;
	}
	
	/// <summary>
	/// Called by Enter on every workshop visit: drops any drag, loads weapon 0, sets the scale to
	/// 40 and centres the view.
	/// </summary>
	public virtual void ResetState ()
	{
		this.weapon=-1;
		this.weaponConfig=null;
		this.weaponParts=null;
		this.draggingPart=-1;
		this.draggingPartConfig=null;
		this.ChangeWeapon(0);
		this.assemblyScale=40;
		this.CenterWeapon();
	}
	
	/// <summary>
	/// Bounds cover part origins only, not their sizes, and need at least one part. For example, an
	/// 800x600 screen at scale 40 has a half-screen of (10,7.5); with parts centred on (0,2), the
	/// scroll becomes (10,5.5).
	/// </summary>
	public virtual void CenterWeapon ()
	{
		Bounds weaponBounds=new Bounds(new Vector3(this.weaponParts[0].pos.x,this.weaponParts[0].pos.y,0),Vector3.zero);
		
		for (int i=1; i < this.weaponParts.Count; ++i)
		{
			WeaponPartConfig partConfig=this.weaponParts[i];
			weaponBounds.Encapsulate(partConfig.pos);
		}
		
		this.assemblyScroll=new Vector2(Screen.width,Screen.height) * (1.0f / this.assemblyScale) * 0.5f - (Vector2)weaponBounds.center;
	}
	
	/// <summary>
	/// Sells back a part still held on leaving, so its cost is refunded.
	/// </summary>
	public virtual void Exit ()
	{
		if (this.draggingPart >= 0)
		{
			this.SellPart(this.draggingPart);
			this.SetDraggingPart(-1);
		}
	}
	
	public virtual void Enter ()
	{
		this.ResetState();
	}
}
