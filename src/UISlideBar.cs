/*
 * A horizontal slider built from a background, a bar scaled to the value, a handle at the bar's
 * end, optional section marks, an optional fill overlay and a percentage label. Holding the mouse
 * over the background maps the cursor's x onto the min–max range. The m_percentage setter clamps
 * the value, resizes the bar, moves the handle, and saves the value and calls onChanged only when
 * it changed. Construct builds the parts before setting x and y, because those setters place every
 * part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class UISlideBar : FlxGroup
{
	public FlxSprite background;

	private FlxSprite bar;

	private MultipleDrawFlxSprite fillScrollBar;

	public FlxSprite handle;

	private GameText infoText;

	public float overlapZoneAddX;

	public float overlapZoneAddY;

	public Action<float> onChanged;

	private List<FlxSprite> sectionMarks;

	private bool autoUpdates = true;

	private string saveName = string.Empty;

	public bool disabledInteraction;

	public bool isOverlapped;

	private float m_percentage_min;

	private float m_percentage_max = 1f;

	private float _percentage = 1f;

	/// <summary>
	/// The last value the setter saw; saving and onChanged are skipped while the value repeats.
	/// </summary>
	public float _lastPercentage = -1f;

	/// <summary>
	/// Inset at each end of the bar that is taken out of the handle's travel.
	/// </summary>
	public float handleOffsetX;

	private bool isFilling;

	public void Construct(float x, float y, Sprite backgroundSprite, Sprite barSprite, Sprite handleSprite, float startPercentageFrom0to1 = 1f, bool autoUpdates = true, string saveName = "", Action<float> onChanged = null, int sectionMarksCount = 0, Sprite filledBarSprite = null, Sprite fillingBarSprite = null)
	{
		base.Construct(0);
		_lastPercentage = startPercentageFrom0to1;
		this.onChanged = onChanged;
		this.saveName = saveName;
		base.scrollFactorX = (scrollFactorY = 0f);
		// A non-empty saveName replaces the start value passed in with the stored one.
		if (saveName != string.Empty)
		{
			float savedPercentage = saveData.read<float>(saveName);
			startPercentageFrom0to1 = savedPercentage;
		}
		createBackground(backgroundSprite);
		createBar(barSprite, filledBarSprite, fillingBarSprite);
		sectionMarks = new List<FlxSprite>();
		// Section marks reuse the handle graphic tinted with color 0; the x setter spreads them
		// later.
		for (int i = 0; i < sectionMarksCount; i++)
		{
			FlxSprite obj = FlxNew.Create<FlxSprite>();
			obj.Construct();
			obj.loadGraphic(handleSprite);
			add(obj);
			obj.color = 0u;
			sectionMarks.Add(obj);
		}
		createHandle(handleSprite);
		createInfo();
		// The setter first compares against the start argument stored at the top, so a saved value
		// that differs from it is saved and sent to onChanged during construction.
		_lastPercentage = (m_percentage = startPercentageFrom0to1);
		this.x = x;
		this.y = y;
		this.autoUpdates = autoUpdates;
		updateText();
	}

	public void updateText()
	{
		infoText.text = UMath.round(100f * m_percentage).ToString() + "%";
		infoText._y = background._y;
	}

	public override void update()
	{
		// The hit area is the background grown by overlapZoneAddX and overlapZoneAddY on every
		// side, in screen coordinates.
		if (!disabledInteraction && UMath.pointInCoordinates(FlxG.mouse.screenX, FlxG.mouse.screenY, background.screenX - overlapZoneAddX, background.screenY - overlapZoneAddY, background.width + overlapZoneAddX * 2f, background.height + overlapZoneAddY * 2f))
		{
			LevelSelectionScreen.instance.playerCursor.isOverlapingButton = true;
			isOverlapped = true;
			if (FlxG.mouse.pressed)
			{
				float previousPercentage = _percentage;
				// For example, with the background at screen x 100, width 200 and a range of 0–1,
				// a cursor at 150 gives 0.25; beyond the edges the value clamps.
				m_percentage = scaleclamp(FlxG.mouse.screenX, background.screenX, background.screenX + background.width, m_percentage_min, m_percentage_max);
				updateText();
				// The slide sound plays only when the drag actually changed the value.
				if (previousPercentage != _percentage)
				{
					SFX.SlideBarChangingValue();
				}
			}
		}
		else
		{
			isOverlapped = false;
		}
		base.update();
	}

	public float m_percentage
	{
		get
		{
			return _percentage;
		}
		set
		{
			_percentage = value;
			if (_percentage < m_percentage_min)
			{
				_percentage = m_percentage_min;
			}
			if (_percentage > m_percentage_max)
			{
				_percentage = m_percentage_max;
			}
			setSizeOfBarAndPositionOfHandle();
			if (saveName != string.Empty && _lastPercentage != _percentage)
			{
				saveData.save(saveName, _percentage);
			}
			if (onChanged != null && _lastPercentage != _percentage)
			{
				if (saveName == SaveData.SFX_VOLUME)
				{
					log(_percentage);
				}
				onChanged(_percentage);
			}
			_lastPercentage = _percentage;
		}
	}

	public void setSizeOfBarAndPositionOfHandle()
	{
		// bar.scaleX is the value as a fraction of the maximum, growing from the bar's left end
		// because originX is 0. The handle sits at bar.x + offset + (width − 2·offset)·fraction;
		// for example, width 200, offset 10 and 0.5 give bar.x + 100.
		bar.scaleX = _percentage / m_percentage_max;
		handle._x = bar.x + handleOffsetX + (bar.width - handleOffsetX * 2f) * bar.scaleX;
	}

	public float x
	{
		get
		{
			return background.x;
		}
		set
		{
			background.x = value;
			bar._x = background._x;
			if (fillScrollBar != null)
			{
				fillScrollBar.x = bar.x;
			}
			infoText._x = background._x;
			// Spreads the section marks across the background, then re-places the handle for the
			// new x.
			UMath.distributeUnevenSpritesByX(sectionMarks, background.x, background.x + background.width);
			setSizeOfBarAndPositionOfHandle();
		}
	}

	public float width => background.width;

	public float y
	{
		get
		{
			return background.y;
		}
		set
		{
			background.y = value;
			bar._y = background._y;
			if (fillScrollBar != null)
			{
				fillScrollBar.y = bar.y;
			}
			handle._y = background._y;
			infoText._y = background._y;
			foreach (FlxSprite sectionMark in sectionMarks)
			{
				sectionMark._y = background._y;
			}
		}
	}

	public float height => background.height;

	public void hideBar()
	{
		bar.exists = false;
	}

	public void hideInfo()
	{
		infoText.exists = false;
	}

	protected virtual FlxSprite createBackground(Sprite backgroundSprite)
	{
		background = FlxNew.Create<FlxSprite>();
		background.Construct();
		background.loadGraphic(backgroundSprite);
		add(background);
		return background;
	}

	protected virtual FlxSprite createBar(Sprite barSprite, Sprite filledBarSprite, Sprite fillingBarSprite)
	{
		bar = FlxNew.Create<FlxSprite>();
		bar.Construct();
		bar.loadGraphic(barSprite);
		bar.originX = 0f;
		add(bar);
		if (filledBarSprite != null)
		{
			fillScrollBar = FlxNew.Create<MultipleDrawFlxSprite>();
			fillScrollBar.Construct();
			fillScrollBar.loadGraphic(filledBarSprite);
			// The fill overlay starts at zero width; setFillAmount sets its scale, and on each
			// draw its one companion sprite copies that position and scale.
			fillScrollBar.blend = BlendModes.BlendMode.IGNORE;
			fillScrollBar.originX = (fillScrollBar.originY = 0f);
			fillScrollBar.scaleX = 0f;
			add(fillScrollBar);
			fillScrollBar.scrollFactorX = (fillScrollBar.scrollFactorY = 0f);
			for (int i = 0; i < 1; i++)
			{
				FlxSprite obj = FlxNew.Create<FlxSprite>();
				obj.Construct();
				obj.loadGraphic(fillingBarSprite);
				obj.blend = BlendModes.BlendMode.IGNORE;
				obj.originX = (obj.originY = 0f);
				obj.scaleX = 0f;
				obj.scrollFactorX = (obj.scrollFactorY = 0f);
				fillScrollBar.addSprite(obj);
			}
		}
		return bar;
	}

	public void setFillAmount(float amount)
	{
		if (fillScrollBar != null)
		{
			// Negative amounts clamp to 0; amounts above 1 are not limited.
			if (amount < 0f)
			{
				amount = 0f;
			}
			fillScrollBar.scaleX = amount;
			fillScrollBar.drawSprites = true;
		}
	}

	public void stopFilling()
	{
		if (fillScrollBar != null)
		{
			fillScrollBar.drawSprites = false;
		}
	}

	protected virtual FlxSprite createHandle(Sprite handleSprite)
	{
		handle = FlxNew.Create<FlxSprite>();
		handle.Construct();
		handle.loadGraphic(handleSprite);
		add(handle);
		return handle;
	}

	protected virtual GameText createInfo()
	{
		GameText gameText = FlxNew.CreateText<GameText>();
		// Constructed left-aligned, then switched to center, and color 0 replaces the color passed
		// to Construct.
		gameText.Construct(0f, 0f, FlxG.height, string.Empty, 24, "left", 14784002u);
		add(gameText);
		gameText.color = 0u;
		gameText.alignment = "center";
		gameText.scrollFactorX = (gameText.scrollFactorY = 0f);
		infoText = gameText;
		return gameText;
	}
}
