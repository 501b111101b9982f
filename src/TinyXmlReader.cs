/*
 * Walks an XML string tag by tag, keeping its position in idx between calls. Read fills tagName,
 * isOpeningTag and, for opening tags, trimmed content up to the next '<'. Read(endingTag) also
 * returns false at that closing tag.
 */
using System;

public class TinyXmlReader
{
	private string xmlString = string.Empty;
	private int idx;
	
	public string tagName = string.Empty;
	public bool isOpeningTag = false;
	public string content = string.Empty;

	public TinyXmlReader(string newXmlString){
		xmlString = newXmlString;
	}

	private int IndexOf(char _c, int _i){
		for(int i=_i; i<xmlString.Length; i++){
			if(xmlString[i]==_c){
				return i;
			}
		}

		return -1;
	}
	
	// ------------------------------------------------
	
	public bool Read(){
			
		if(idx>-1)
			idx = xmlString.IndexOf("<", idx);
		
		if(idx==-1)
			return false;
		
		
		idx++;
	

		
		int n1 = IndexOf('>', idx);
		int n2 = IndexOf(' ', idx);
		
		// The name ends at whichever of a space or '>' comes first, so attributes are left out of
		// tagName.
		if(n2==-1 || n1<n2) n2 = n1;
		if(n1==-1)
			return false;
		
		tagName = xmlString.Substring(idx, n2-idx);
		idx = n1;
		
		if(tagName.StartsWith("/")){
			isOpeningTag = false;
			tagName = tagName.Remove(0,1);
		}else{
			isOpeningTag = true;
		}
	
		// Closing tags leave content as the last opening tag set it.
		if(isOpeningTag){

			int n3 = xmlString.IndexOf("<", idx);
			if(n3==-1)
				return false;
		
		
			content = xmlString.Substring(idx+1, n3-idx-1);	
			content = content.Trim();
		}
		
		return true;
	}

	// ------------------------------------------------
	
	public bool Read(string endingTag){
		bool b = Read();
		
		if(tagName==endingTag && !isOpeningTag){
			b = false;
		}
		
		return b;
	}
	
}
