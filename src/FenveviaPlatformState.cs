/*
 * Defines iOS init, login and logout hooks whose bodies are empty.
 */
using UnityEngine;

public class FenveviaPlatformState
{
	public void FenveviaIosInit()
	{
	}

	public void FenveviaIosLogin()
	{
	}

	public void FenveviaIosLogout()
	{
	}
}
