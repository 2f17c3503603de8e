/*
 * Assembly-level attribute holding one build text, set only by its constructor.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly)]
public class AssemblyGitBuild : Attribute
{
	public string gitBuild { get; private set; }

	public AssemblyGitBuild(string txt)  
	{
		gitBuild = txt;
	}
}
