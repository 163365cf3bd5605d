/*
 * Plain holder for a texture's name, top-left corner coordinates, width and height. Values are
 * read and written through getter and setter pairs that store whatever they are given, without
 * checks.
 */
using System;
using UnityEngine;

public class InfoOfGraphicalObjectAtScene
{	
	/// <summary>
	/// The name and corner stay null, and the width and height stay 0, until their setters run, so
	/// readers must handle those defaults.
	/// </summary>
	private String nameOfTexture = null;
	
	private int_vector2 coordinatesOfTopLeftCorner = null;
	
	private int widthOfTexture = 0;
	
	private int heightOfTexture = 0;
	
	public InfoOfGraphicalObjectAtScene() 
	{
	}
	
	public String getNameOfTexture()
	{
		return nameOfTexture;
	}

	public void setNameOfTexture(String newNameOfTexture)
	{
		nameOfTexture = newNameOfTexture;		
	}
	
	public int_vector2 getCoordinatesOfTopLeftCorner()
	{
		return coordinatesOfTopLeftCorner;
	}

	public void setCoordinatesOfTopLeftCorner(int_vector2 newCoordinatesOfTopLeftCorner)
	{
		coordinatesOfTopLeftCorner = newCoordinatesOfTopLeftCorner;		
	}	
		
	public int getWidthOfTexture()
	{
		return widthOfTexture;
	}

	public void setWidthOfTexture(int newWidthOfTexture)
	{
		widthOfTexture = newWidthOfTexture;	
	}
	
	public int getHeightOfTexture()
	{
		return heightOfTexture;
	}

	public void setHeightOfTexture(int newHeightOfTexture)
	{
		heightOfTexture = newHeightOfTexture;	
	}
}
