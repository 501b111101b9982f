/*
 * Manages the catalogue of news items held in Ma.Gc.Fidelitys. It builds the list from the bundled
 * News XML and from addon XML, keeps the ordering within each genre, and handles buying, progress
 * and release by players. getFidelitys parses the base file and pads the list with nulls so that
 * each item sits at the index given by its Id; addon parsing then edits or appends entries.
 * RecountNews numbers the items of each genre in list order, and the NewsOrder value for each
 * genre selects which of them getAvailableFidelitys offers. Buying sets an owner and charges the
 * item's gold. Each completed block raises the done count, and once that count reaches fBlocks the
 * item is released through sellFidelity and ResetFI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;

public class Fidelitys {
    TextAsset GameAsset;    // import XML file
	/// <summary>
	/// Entry being filled by the parsers. It is kept in a field across recursive calls because the
	/// tags of one item arrive as separate child nodes.
	/// </summary>
	Fidelity theFidelity;
    /// <summary>
    /// Count of list slots already used by parseXML. InitFidelitys resets it, and addon parsing
    /// also writes it.
    /// </summary>
    int theId;

    public MainClass Ma;
    
    public Fidelitys() {
        GameAsset = Resources.Load("News") as TextAsset;
    }

    public void InitFidelitys() {
        // The slot counter is reset so that the base parse pads from index 0.
        theId = 0;
        getFidelitys();
    }

	public void ReplaceNews() {
		for( int j=0 ; j<Ma.Gc.Fidelitys.Count ; j++ ) {         
			if( Ma.Gc.Fidelitys[j] != null ) {
				Fidelity nFI = Ma.Gc.Fidelitys[j];
				// Items edited by an addon keep the text the addon gave them.
				if( !nFI.fModifiedByAddon ) {
					// English is applied first so that a language with no translation falls back
					// to the English text. The language branches below override it only when their
					// own text is non-empty.
					if( !string.IsNullOrEmpty( nFI.fArgument_en ) ) {
						nFI.fArgument = nFI.fArgument_en.ToUpper();
					}
					
					if( Ma.Gc.Lang == 0 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_en ) ) {
							nFI.fArgument = nFI.fArgument_en.ToUpper();
						}
					}else if( Ma.Gc.Lang == 1 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_es ) ) {
							nFI.fArgument = nFI.fArgument_es.ToUpper();
						}
					}else if( Ma.Gc.Lang == 2 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_de ) ) {
							nFI.fArgument = nFI.fArgument_de.ToUpper();
						}
					}else if( Ma.Gc.Lang == 3 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_ru ) ) {
							nFI.fArgument = nFI.fArgument_ru.ToUpper();
						}
					}else if( Ma.Gc.Lang == 4 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_fr ) ) {
							nFI.fArgument = nFI.fArgument_fr.ToUpper();
						}	
					}else if( Ma.Gc.Lang == 5 ) {
						if( !string.IsNullOrEmpty( nFI.fArgument_pt ) ) {
							nFI.fArgument = nFI.fArgument_pt.ToUpper();
						}	
					}
				}
				
				nFI = null;
			}
		}
		
		// Renumbering follows so that fOrder and NewsOrderMax match the current list.
		RecountNews();
	}

	void RecountNews() {
		// A new array is built each time and every genre is reset to -1, so a genre with no items
		// keeps -1.
		Ma.Gc.NewsOrderMax = new int[Ma.Gc.MaxGenres];
		
		// Reset Max
		for( int i=0 ; i<Ma.Gc.MaxGenres ; i++ ) {            
			Ma.Gc.NewsOrderMax[i] = -1;
		}
		
		// Create New Max
		for( int j=0 ; j<Ma.Gc.Fidelitys.Count ; j++ ) {            
			if( Ma.Gc.Fidelitys[j] != null ) {
				Fidelity nFI = Ma.Gc.Fidelitys[j];
				// Each item takes the next number in its genre. For example, targets 0, 1, 0 in
				// list order give fOrder 0, 0, 1 and NewsOrderMax [1, 0]. fTarget must lie in
				// 0..MaxGenres-1, or the index throws.
				Ma.Gc.NewsOrderMax[nFI.fTarget]++;
				nFI.fOrder = Ma.Gc.NewsOrderMax[nFI.fTarget];
			}
		}
	}

    public void ResetAllNews() {
        int i;
        int gnID = -1;
        
        // Delete players earned fidelitys
        for( i=0 ; i<=2 ; i++ ) {            
            // Clears the earned lists of players 0, 1 and 2.
            Ma.Gc.Players[i].ResetFidelityList();
        }
        
        for( i=0 ; i<Ma.Gc.Fidelitys.Count ; i++ ) {            
            if ( Ma.Gc.Fidelitys[i] != null ) {
                // Each item on the sell list advances its genre's NewsOrder by one, so the next
                // item of that genre becomes available. The value wraps to 0 once it passes
                // NewsOrderMax, or when the item's fArgument is empty. For example, max 2 and
                // order 2 give 3, which wraps to 0. Two listed items of the same genre advance it
                // twice.
                if( Ma.Gc.Fidelitys[i].fOnSellList ) {
                    gnID = Ma.Gc.Fidelitys[i].fTarget;
                    Ma.Gc.NewsOrder[gnID]++;
                    if( Ma.Gc.NewsOrder[gnID] > Ma.Gc.NewsOrderMax[gnID] ) {
                        Ma.Gc.NewsOrder[gnID] = 0;
                    }else if( Ma.Gc.Fidelitys[i].fArgument == string.Empty ) {
                        Ma.Gc.NewsOrder[gnID] = 0;
                    }
                    Ma.Gc.Fidelitys[i].fOnSellList = false;
                }
                // Every non-null item loses its owner and progress, whether or not it was on the
                // sell list.
                ResetFI(i);
            }
        }
    }
    
    public bool  hasFidelity(int hFI, int hPlayer) {
        if( Ma.Gc.Fidelitys[hFI].fOwner == hPlayer ) {
            return true;
        }
        return false;
    }
    
    public void increaseTemporal(int idF) {
        if( Ma.DebugMode ) { Debug.Log( "INCREASE TEMPORAL FI->" + idF ); }
        // Raises the temporary block count by one, but never past fBlocks.
        if( Ma.Gc.Fidelitys[idF].fBlocks > Ma.Gc.Fidelitys[idF].fBlocksTemporal ) {
            Ma.Gc.Fidelitys[idF].fBlocksTemporal++;
        }
    }
    
    public void successFidelity(int fId, int sPlayer) {
        int fLoc = fId;
        if( Ma.DebugMode ) { Debug.Log( "[SUCESS FIDELITY] " + fId + "," + Ma.Gc.Fidelitys.Count + "," + Ma.Gc.Fidelitys[fId].fBlocks );}
        Fidelity sFI = Ma.Gc.Fidelitys[fId];
        sFI.fBlocksDone++;
        
        // Once the done count reaches fBlocks, the item is released through sellFidelity, which
        // resets it only if sPlayer owns it.
        if( sFI.fBlocksDone >= sFI.fBlocks ) { // SUCCESS!!!
            sellFidelity(fLoc, sPlayer);
        }
    }
    
    /// <summary>
    /// Returns 0 on success, 1 when the item already has an owner, and 2 when modifyMoney refuses
    /// the charge. Ownership, money, the movement record and the log change only on 0.
    /// </summary>
    public int buyFidelity( int bFidelity, int bPlayer ) {
        int error = 0;        
        if( Ma.DebugMode ) { Debug.Log( "*** Player [" + bPlayer + "] wants to buy fidelity [" + bFidelity + "]" ); }
        
        if( Ma.Gc.Fidelitys[bFidelity].fOwner == -1 ) {
            int bGold = Ma.Gc.Fidelitys[bFidelity].fGold;
            // The gold is charged by passing its negative to modifyMoney. A false result leaves
            // the item unowned and returns 2.
            if( Ma.HeroScript.modifyMoney( -bGold, false ) ) {
                Ma.HeroScript.pFidelitys.Add(bFidelity);
                Ma.Gc.Fidelitys[bFidelity].fOwner = bPlayer;
                Ma.Gr.InsertMovement(bPlayer, Ma.Gt.tDay, 24, bGold);
                
                string theMessage = Ma.Gts.TheCombatlogTxt[26, Ma.Gc.Lang].Replace("%GOLD%", Ma.FormatGold(bGold));
                Ma.GL.SetText(theMessage);
                
                if( Ma.DebugMode ) { Debug.Log( "+ SUCCESS + Player [" + bPlayer + "] bought fidelity [" + bFidelity + "]" ); }
                if( Ma.IsPlaying ) {
                    Ma.Sounds.SoundScriptOk();
                }
            }else {
                error = 2;
            }
        }else {
            if( Ma.DebugMode ) { Debug.Log( "- ERROR - Cant buy fidelity [" + bFidelity + "] actually owned by [" + Ma.Gc.Fidelitys[bFidelity].fOwner + "]" ); }
            error = 1;
        }
        return error;
    }
    
    public void sellFidelity( int bFidelity, int bPlayer ) {
        if( Ma.DebugMode ) { Debug.Log( "*** Player [" + bPlayer + "] wants to sell fidelity [" + bFidelity + "]" ); }
        
        // An item not owned by bPlayer is left untouched, and only a debug message is written.
        if( hasFidelity(bFidelity, bPlayer) ) {
            ResetFI(bFidelity);
            
            Ma.Au.removeFidelity( bFidelity, bPlayer );
            Ma.Pa.RefreshType();
            
        }else {
            if( Ma.DebugMode ) { Debug.Log( "- ERROR - Cant sell fidelity [" + bFidelity + "], doesnt belong to the player [" + bPlayer + "]" ); }            
        }        
    }
    
    void ResetFI( int fId ) {
        // Indices at or past the list end are ignored, and so are null slots. Otherwise the item
        // goes back to no owner (-1) with zero done and zero temporary blocks.
        if( fId < Ma.Gc.Fidelitys.Count ) {          
            Fidelity eFI = Ma.Gc.Fidelitys[fId];
            if( eFI != null ) {
                eFI.fBlocksDone = 0;
                eFI.fBlocksTemporal = 0;
                eFI.fOwner = -1;
            }
        }       
    }
    
    public bool ValidFidelity( int fId, int day, int blockNum ) {
        // Only the day argument decides the result: day 2 gives false and any other day gives
        // true.
        if (day == 2) { return false; }
        return true;
    }
    
    public int getAudienceFromFidelity( int target ) {
        int audienceMax=0;
        int AudienceResult=0;
        
        for( int i=0 ; i<Ma.Gc.MaxAudiences ; i++ ) {
            // In custom mode, an audience whose option slot 4+i is -1 is left out of the search.
            if( Ma.Gc.CustomMode && Ma.Gc.CustomOptions[4 + i] == -1 ) {
                continue;
            }
            // The strict comparison keeps the first audience on ties, and if no value is above 0
            // the result stays audience 0. For example, values 3, 7, 7 give 1.
            if( Ma.Gc.AVgGc[i,target] > audienceMax ) {
                AudienceResult = i;
                audienceMax = Ma.Gc.AVgGc[i,target];
            }
        }
        return AudienceResult;
    }
    
    public int[] getAvailableFidelitys() {
        int i;
        Fidelity eY;
        int[] fids = new int[Ma.Gc.MaxGenres];
        
        // The result holds, for each genre, the list index of the item whose fOrder equals that
        // genre's NewsOrder. A genre with no match keeps 0.
        for( i=0 ; i<Ma.Gc.Fidelitys.Count ; i++ ) {
            eY = Ma.Gc.Fidelitys[i];
            if( eY != null && Ma.Gc.NewsOrder[eY.fTarget] == eY.fOrder ) {
                fids[eY.fTarget] = i;
            }            
        }        
        return fids;
    }

    public void getFidelitys() {
        XMLReader tempXML = new XMLReader();        
        // make XMLNode tree out of C# XML object
        XMLNode treeD1 = tempXML.read(GameAsset.text);
        // pass into recursive function for output
        parseXML(treeD1,0);
        // Runs only after the whole base file has been parsed into the list.
        Ma.Mods.GenerateAddonNewsXML();
    }
    
    public void getFidelitysAddon(string addonFolder) {
        string pathBase = addonFolder + "/" + Ma.Mods.ModFileNews;
        // A missing addon file is skipped, but the genre order is recounted in either case.
        if( File.Exists (pathBase) ) {
            string xmlText = System.IO.File.ReadAllText(pathBase);
            XMLReader tempXML = new XMLReader();
            XMLNode treeD1 = tempXML.read(xmlText);
            parseXMLAddon(treeD1,0);
        }
        
        RecountNews();       
    }
    
    void parseXMLAddon(XMLNode node, int indent)
    {
        indent++;
        foreach (XMLNode child in node.children)
        {
            if(child.attributes.Count > 0){
                foreach(KeyValuePair<string, string> attribute in child.attributes)
                {
                    switch( child.tagName ) {
                        case "Id":
                            theFidelity = new Fidelity();
                            if( attribute.Value != string.Empty) {
                                theId = int.Parse(attribute.Value);
                                // A non-empty Id edits the existing item at that index. An Id
                                // outside the list, or one pointing at a null slot, stops this
                                // level of the parse, so the rest of its siblings are not read.
                                theFidelity = (theId>=0 && theId<Ma.Gc.Fidelitys.Count) ? Ma.Gc.Fidelitys[theId] : null;
                                if( theFidelity == null ) { return; }
                            }else{
                                // An empty Id appends a new item at the list end, with 30000 gold
                                // and 3 blocks.
                                theId = Ma.Gc.Fidelitys.Count;
                                Ma.Gc.Fidelitys.Add(theFidelity);
                                theFidelity.fId = theId;
                                theFidelity.fGold = 30000;
                                theFidelity.fBlocks = 3;
                            }
                            
                            // This flag keeps ReplaceNews from overwriting the addon's text.
                            theFidelity.fModifiedByAddon = true;
                            break;
                        case "Argument":
                            theFidelity.fArgument = attribute.Value.ToUpper();
                            break;
                        // Description writes the same field as Argument, so whichever tag comes
                        // later wins.
                        case "Description":
                            theFidelity.fArgument = attribute.Value.ToUpper();
                            break;
                        case "Genre":
                            theFidelity.fTarget = int.Parse(attribute.Value);
                            break;
                        case "ImageTV":
                            theFidelity.fImageTV = attribute.Value;
                            break;
                    }
                }
            }
            
            // Children are visited depth-first, after the node's own attributes.
            parseXMLAddon(child,indent);
        }
    }

    void parseXML(XMLNode node, int indent)
    {
        indent++;
        foreach (XMLNode child in node.children)
        {
            if(child.attributes.Count > 0){
                foreach(KeyValuePair<string, string> attribute in child.attributes)
                {
                    switch( child.tagName ) {
                        case "Id":
                            theFidelity = new Fidelity();
                            // Items are placed by their Id, with nulls padding the list until
                            // theId reaches it. For example, ids 0, 1 and 3 give slots 0 and 1, a
                            // null at slot 2, then slot 3.
                            theFidelity.fId = int.Parse(attribute.Value);
                            while( theId < theFidelity.fId ) {
                                Ma.Gc.Fidelitys.Add( null );
                                theId++;
                            }
                            theId++;
                            break;
                        case "Argument":
                            theFidelity.fArgument = attribute.Value.ToUpper();
                            break;
                        case "Argument_en":
                            theFidelity.fArgument_en = attribute.Value.ToUpper();
                            break;
                        case "Argument_es":
                            theFidelity.fArgument_es = attribute.Value.ToUpper();
                            break;
                        case "Argument_de":
                            theFidelity.fArgument_de = attribute.Value.ToUpper();
                            break;
                        case "Argument_ru":
                            theFidelity.fArgument_ru = attribute.Value.ToUpper();
                            break;
                        case "Argument_fr":
                            theFidelity.fArgument_fr = attribute.Value.ToUpper();
                            break;
						case "Argument_pt":
                            theFidelity.fArgument_pt = attribute.Value.ToUpper();
                            break;
                        case "Genre":
                            theFidelity.fTarget = int.Parse(attribute.Value);
                            break;
                        case "Bonus":
                            theFidelity.fBonus = int.Parse(attribute.Value);
                            break;
                        case "Blocks":
                            theFidelity.fBlocks = int.Parse(attribute.Value);
                            break;
                        case "Gold":
                            theFidelity.fGold = int.Parse(attribute.Value);
                            break;
                        case "ImageTV":
                            theFidelity.fImageTV = attribute.Value;
                            // ImageTV completes the item: the item is inserted at its fId and the
                            // working entry is cleared. Id must therefore be the first tag of each
                            // item and ImageTV the last.
                            Ma.Gc.Fidelitys.Insert( theFidelity.fId, theFidelity );
                            theFidelity = null;
                            break;
                    }
                }
            }
            parseXML(child,indent);
        }
    }
}
