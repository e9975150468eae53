/*
 * Draws a column's densified-zone longitudinal bars, hoops and ties, for rectangular sections
 * (ShowRecColDensity) and round sections (ShowCircleDensity). Both methods call SizeToStates on an
 * entry of Cell and then at once read the shared TGsGlobal.WStates.Parameter fields, so each read
 * depends on which cell was loaded last. Bar centres are computed in user units, moved to device
 * coordinates with UserToDevice, and drawn as Donut circles. When bDrawACol is true, hoops go to
 * DrawColDensity/DrawCircleDensity; otherwise they go to DrawColCJDensity or a shifted
 * DrawCircleDensity, and the cover inset is scaled by 1/fCJRatio. When m_chQuantWin is 1, steel
 * and hoop data are also passed to the canvas through SetSteelInform and SetDensityInform.
 */
using System;
using GsNetObjects ;
namespace PrivoNia
{
	public partial class TGBColumn
	{
		//显示矩形柱加密区的钢筋
		public void ShowRecColDensity( bool bDrawACol )
		{
			if( bDrawACol ) { TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer( "柱纵筋" ) ; }
			// ratio stays 1 when bDrawACol is true; otherwise it is 1/fCJRatio and scales the
			// inset deltDist, so an fCJRatio of 2 halves it.
			float ratio = 1f ;
			if( ! bDrawACol )
			{
				ratio = 1f / TGsGlobal.WStates.ShowParameter.fCJRatio ;
			}
			// sCornercood holds the four corner bar centres, in device units after the loop below.
			// pt is a scratch polygon that each hoop shape refills before its drawing call.
			TCoord[] sCornercood = new TCoord[4], pt = new TCoord[4] ;
			float deltX, deltY, sx, sy, vx, vy, deltDist, sc ;
			// sc is added to m_fDensityDeltX for ties running between left and right edge bars,
			// and to m_fDensityDeltY for ties between bottom and top edge bars. It is used only in
			// the DrawColCJDensity path.
			sc = 0.17500001f ;
			// deltX = 1 and deltY = 0 fix the step directions: lineNum bars step along device x
			// and rowNum bars step along device y, so every x1 * deltY term below is zero.
			deltX = 1f ;
			deltY = 0f ;
			// These defaults reach SetSteelInform and SetDensityInform whenever the matching cell
			// is absent or has another type.
			sbyte type = 3, diameter = 14, denType = 3, denDiameter = 8 ;
			short number = 100, HoopNum = 200 ;
			// Drawing happens only when Cell[3] is type 2 and Cell[4] is type 7; in every other
			// case the method draws nothing.
			if( ( Cell[3] != null ) && ( Cell[3].GetCellType( ) == 2 ) && ( Cell[4] != null ) && ( Cell[4].GetCellType( ) == 7 ) )
			{
				// deltDist is the distance from the section face to a bar centre: half the bar
				// width, plus the hoop width, plus the cover. The sum is scaled by 1e-5 and by
				// proportion / scaler, then by ratio.
				deltDist = ( 0.5f * TGsGlobal.WStates.ShowParameter.chColSteelWide +
							  TGsGlobal.WStates.ShowParameter.chColDensityWide +
							  TGsGlobal.WStates.ShowParameter.chColProtect ) * 1e-5f *
					TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * ratio ;
				float R ;
				// The donut radius is half of chColSteelWide at 1e-5 scale, and it is not scaled
				// by proportion.
				R = 5e-6f * TGsGlobal.WStates.ShowParameter.chColSteelWide ;

				short i ;
				// Cell[4] loads WSect. Its b and h times 0.001, halved, give sx and sy after
				// subtracting the inset; for example, b = 400 gives sx = 0.2 - deltDist.
				Cell[4].SizeToStates( ) ;
				sx = 0.001f * TGsGlobal.WStates.Parameter.WSect.b * 0.5f - deltDist ;
				sy = 0.001f * TGsGlobal.WStates.Parameter.WSect.h * 0.5f - deltDist ;
				// The corners run counter-clockwise in user coordinates: 0 is (-sx,-sy), 1 is
				// (sx,-sy), 2 is (sx,sy) and 3 is (-sx,sy). Every hoop layout below depends on
				// this order.
				sCornercood[0].x = -sx ;
				sCornercood[0].y = -sy ;
				sCornercood[1].x = sx ;
				sCornercood[1].y = -sy ;
				sCornercood[2].x = sx ;
				sCornercood[2].y = sy ;
				sCornercood[3].x = -sx ;
				sCornercood[3].y = sy ;
				// The corners are converted in place, so every later offset is added in device
				// units.
				for( i = 0 ; i < 4 ; i++ )
				{
					UserToDevice( sCornercood[i].x , sCornercood[i].y , out vx , out vy ) ;
					sCornercood[i].x = vx ;
					sCornercood[i].y = vy ;
				}
				if( bDrawACol )
				{
					// Steel type and diameter for the corner bars come from Cell[8] when it is
					// type 8; otherwise the defaults 3 and 14 are used.
					if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
					{
						if( ( Cell[8] != null ) && ( Cell[8].GetCellType( ) == 8 ) )
						{
							Cell[8].SizeToStates( ) ;
							type = TGsGlobal.WStates.Parameter.Steel.type ;
							diameter = TGsGlobal.WStates.Parameter.Steel.diameter ;
						}
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform( type , diameter ) ;
					}
					for( i = 0 ; i < 4 ; i++ )
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.Donut( 0f , R , sCornercood[i].x , sCornercood[i].y , false ) ;
					}
				}
				short lineNum, rowNum ;
				float x1, y1 ;
				x1 = y1 = 0f ;
				// A present cell starts its count at -1 and keeps it unless the cell is type 8. A
				// -1 count runs no bar loop and fails every tie test below, including the >= 0
				// test for type I. An absent cell gives 0.
				if( Cell[9] != null )
				{
					lineNum = -1 ;
				}
				else { lineNum = 0 ; }
				if( Cell[10] != null )
				{
					rowNum = -1 ;
				}
				else { rowNum = 0 ; }

				float px, py, psx, psy, rx, ry ;
				// Cell[9] gives lineNum intermediate bars on the bottom and top edges, with 2 * sx
				// divided into lineNum + 1 gaps. For example, sx = 0.2 and lineNum = 3 give a 0.1
				// gap, so bars sit at x = -0.1, 0 and 0.1.
				if( ( Cell[9] != null ) && ( Cell[9].GetCellType( ) == 8 ) )
				{
					Cell[9].SizeToStates( ) ;
					lineNum = TGsGlobal.WStates.Parameter.Steel.number ;
					y1 = 2f * sx / ( lineNum + 1 ) ;
					// The user gap is turned into a device length by differencing the device x of
					// (y1, 0) and (0, 0), so y1 then holds a device spacing along x.
					UserToDevice( 0f , 0f , out px , out py ) ;
					UserToDevice( y1 , 0f , out psx , out psy ) ;
					y1 = psx - px ;
					rx = y1 * deltX ;
					ry = y1 * deltY ;
					// Stepping starts from corners 0 and 3 and advances before each draw, so the
					// corners are not redrawn. The last bar stays one gap short of corners 1 and
					// 2.
					px = sCornercood[0].x ;
					py = sCornercood[0].y ;
					psx = sCornercood[3].x ;
					psy = sCornercood[3].y ;
					// Parameter.Steel was just reloaded from Cell[9], so these edge bars report
					// that cell's type and diameter.
					if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
					{
						type = TGsGlobal.WStates.Parameter.Steel.type ;
						diameter = TGsGlobal.WStates.Parameter.Steel.diameter ;
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform( type , diameter ) ;
					}
					for( i = 0 ; i < lineNum ; i++ )
					{
						px += rx ;
						py += ry ;
						psx += rx ;
						psy += ry ;
						if( bDrawACol )
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut( 0f , R , px , py , false ) ;
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut( 0f , R , psx , psy , false ) ;
						}
					}
				}
				// Cell[10] gives rowNum bars on the left and right edges, with gap x1 = 2 * sy /
				// (rowNum + 1). The gap is measured with the x axis of UserToDevice and then added
				// to device y, starting from corners 0 and 1.
				if( ( Cell[10] != null ) && ( Cell[10].GetCellType( ) == 8 ) )
				{
					Cell[10].SizeToStates( ) ;
					rowNum = TGsGlobal.WStates.Parameter.Steel.number ;
					x1 = 2f * sy / ( rowNum + 1 ) ;
					UserToDevice( 0f , 0f , out px , out py ) ;
					UserToDevice( x1 , 0f , out psx , out psy ) ;
					x1 = psx - px ;
					rx = -x1 * deltY ;
					ry = x1 * deltX ;
					px = sCornercood[0].x ;
					py = sCornercood[0].y ;
					psx = sCornercood[1].x ;
					psy = sCornercood[1].y ;
					if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
					{
						type = TGsGlobal.WStates.Parameter.Steel.type ;
						diameter = TGsGlobal.WStates.Parameter.Steel.diameter ;
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform( type , diameter ) ;
					}
					for( i = 0 ; i < rowNum ; i++ )
					{
						px += rx ;
						py += ry ;
						psx += rx ;
						psy += ry ;
						if( bDrawACol )
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut( 0f , R , px , py , false ) ;
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut( 0f , R , psx , psy , false ) ;
						}
					}
				}
				// Cell[16] (type 9) supplies hoop type, diameter and interval, the interval being
				// stored in number. Cell[15] supplies HoopNum from its interval; defaults are 3,
				// 8, 100 and 200.
				if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
				{
					if( ( Cell[16] != null ) && ( Cell[16].GetCellType( ) == 9 ) )
					{
						Cell[16].SizeToStates( ) ;
						denType = TGsGlobal.WStates.Parameter.Density.type ;
						denDiameter = TGsGlobal.WStates.Parameter.Density.diameter ;
						number = TGsGlobal.WStates.Parameter.Density.interval ;
					}
					if( ( Cell[15] != null ) && ( Cell[15].GetCellType( ) == 9 ) )
					{
						Cell[15].SizeToStates( ) ;
						HoopNum = TGsGlobal.WStates.Parameter.Density.interval ;
					}
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform( denType , denDiameter , number , HoopNum ) ;
				}
				// pt is a copy of the corners, so sCornercood stays unchanged as the base for
				// every inner shape below.
				pt[0].x = sCornercood[0].x ;
				pt[0].y = sCornercood[0].y ;
				pt[1].x = sCornercood[1].x ;
				pt[1].y = sCornercood[1].y ;
				pt[2].x = sCornercood[2].x ;
				pt[2].y = sCornercood[2].y ;
				pt[3].x = sCornercood[3].x ;
				pt[3].y = sCornercood[3].y ;
				// The outer hoop passes through all four corner bars.
				if( bDrawACol )
				{
					TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer( "柱钢筋" ) ;
					DrawColDensity( pt , 4 , false , 1f ) ;
				}
				else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY ) ;

				// Cell[3] is reloaded because the SizeToStates calls in between overwrite
				// Parameter. MyString.str then picks the inner layout, and an unmatched code adds
				// nothing.
				Cell[3].SizeToStates( ) ;
				if( TGsGlobal.WStates.Parameter.MyString.str == "B" )//B型箍筋
				{
					// Row k on the left or right edge is corner 0 or 1 plus k * x1 in device y.
					// Type B ties the left and right bars of row rowNum/2+1: rowNum 3 gives row 2,
					// and rowNum 4 gives row 3.
					if( rowNum > 0 )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[1].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , -2 , false , 1f ) ;
						else DrawColCJDensity( pt , -2 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;
					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "C" )//C型箍筋
				{
					// A rectangle spans full width between rows rowNum/2 and rowNum-rowNum/2+1:
					// rowNum 4 gives rows 2 and 3, and rowNum 3 gives rows 1 and 3. At least two
					// rows are needed.
					if( rowNum > 1 )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].x = sCornercood[1].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].y = sCornercood[1].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[1].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 ) ;
						pt[2].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[2].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;
					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "D1" )//D1型箍筋
				{
					// Four points are used: the left and right bars of row rowNum/2+1 (pt[0],
					// pt[2]) and the bottom and top bars of line lineNum/2+1 (pt[1], pt[3]). It is
					// the only layout that passes true as DrawColDensity's third argument.
					if( ( rowNum > 0 ) && ( lineNum > 0 ) )
					{
						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						pt[3].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[3].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						pt[2].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[2].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , true , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;

					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "E" )//E型箍筋
				{
					// B's row tie comes first. pt is then refilled with a rectangle spanning lines
					// lineNum/2 and lineNum-lineNum/2+1, between the bottom bars (from corner 0)
					// and the top bars (from corner 3).
					if( ( rowNum > 0 ) && ( lineNum > 1 ) )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[1].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , -2 , false , 1f ) ;
						else DrawColCJDensity( pt , -2 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;

						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[2].x = sCornercood[0].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[2].y = sCornercood[0].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[3].x = sCornercood[3].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[3].y = sCornercood[3].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;

					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "F" )//F型箍筋
				{
					// Layout F draws C's row rectangle followed by E's line rectangle. Each
					// rectangle needs at least two bars on its edges.
					if( ( rowNum > 1 ) && ( lineNum > 1 ) )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].x = sCornercood[1].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].y = sCornercood[1].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[1].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 ) ;
						pt[2].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[2].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;

						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[2].x = sCornercood[0].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[2].y = sCornercood[0].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[3].x = sCornercood[3].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[3].y = sCornercood[3].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;
					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "G" )//G型箍筋
				{
					if( ( rowNum > 1 ) && ( lineNum > 2 ) )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].x = sCornercood[1].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].y = sCornercood[1].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[1].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 ) ;
						pt[2].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[2].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;

						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[2].x = sCornercood[0].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[2].y = sCornercood[0].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[3].x = sCornercood[3].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[3].y = sCornercood[3].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;

						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 2 , false , 1f ) ;
						else DrawColCJDensity( pt , 2 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;
					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "H" )//H型箍筋
				{
					// Layout H draws both rectangles, a tie across the middle row, and a tie
					// across the middle line, so each edge needs at least three bars.
					if( ( rowNum > 2 ) && ( lineNum > 2 ) )
					{
						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].x = sCornercood[1].x - x1 * deltY * ( rowNum - rowNum / 2 + 1 ) ;
						pt[3].y = sCornercood[1].y + x1 * deltX * ( rowNum - rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[1].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 ) ;
						pt[2].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 ) ;
						pt[2].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;

						pt[0].x = sCornercood[0].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[0].y = sCornercood[0].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						pt[1].x = sCornercood[1].x - x1 * deltY * ( rowNum / 2 + 1 ) ;
						pt[1].y = sCornercood[1].y + x1 * deltX * ( rowNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 2 , false , 1f ) ;
						else DrawColCJDensity( pt , 2 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;


						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[2].x = sCornercood[0].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[2].y = sCornercood[0].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 ) ;
						pt[3].x = sCornercood[3].x + y1 * deltX * ( lineNum - lineNum / 2 + 1 ) ;
						pt[3].y = sCornercood[3].y + y1 * deltY * ( lineNum - lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 4 , false , 1f ) ;
						else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;

						pt[0].x = sCornercood[3].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[0].y = sCornercood[3].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						pt[1].x = sCornercood[0].x + y1 * deltX * ( lineNum / 2 + 1 ) ;
						pt[1].y = sCornercood[0].y + y1 * deltY * ( lineNum / 2 + 1 ) ;
						if( bDrawACol ) DrawColDensity( pt , 2 , false , 1f ) ;
						else DrawColCJDensity( pt , 2 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;
					}
				}
				else if( TGsGlobal.WStates.Parameter.MyString.str == "I" )//I型箍筋
				{
					if( ( rowNum >= 0 ) && ( lineNum >= 0 ) )
					{
						short i1, pos ;
						float temp ;
						if( rowNum > 0 )
						{
							// Cell[19] (type 1) gives the number of row ties, clamped to rowNum.
							// Without that cell no row ties are drawn.
							i1 = rowNum ;
							if( ( Cell[19] != null ) && ( Cell[19].GetCellType( ) == 1 ) )
							{
								Cell[19].SizeToStates( ) ;
								i1 = TGsGlobal.WStates.Parameter.Integer.i ;
								if( i1 > rowNum )
								{
									i1 = rowNum ;
								}
							}
							else { i1 = 0 ; }
							if( i1 > 0 )
							{
								TCoord[] pt1 = new TCoord[i1], pt2 = new TCoord[i1] ;
								if( pt1 != null && pt2 != null )
								{
									for( i = 0 ; i < i1 ; i++ )
									{
										// Ties spread over rowNum + 1 gaps. The first half of the
										// ties rounds with +0.49 and the rest with +0.51, so an
										// exact .5 goes down early and up late. For rowNum 3 and
										// i1 2, temp is 1.33 and 2.67, giving rows 1 and 3. For
										// rowNum 4 and i1 1, i = 0 already counts as the second
										// half, so 2.5 becomes row 3.
										temp = ( rowNum + 1 ) * ( i + 1 ) / ( i1 + 1.0f ) ;
										if( i >= ( i1 / 2 ) )
										{
											pos = ( short ) ( temp + 0.51f ) ;
										}
										else { pos = ( short ) ( temp + 0.49f ) ; }

										// pt2 takes the left-edge bar and pt1 the right-edge bar,
										// and each index pair becomes one tie.
										pt2[i].x = sCornercood[0].x - x1 * deltY * pos ;
										pt2[i].y = sCornercood[0].y + x1 * deltX * pos ;
										pt1[i].x = sCornercood[1].x - x1 * deltY * pos ;
										pt1[i].y = sCornercood[1].y + x1 * deltX * pos ;
									}
									if( bDrawACol ) DrawColDensity( pt1 , pt2 , i1 ) ;
									else DrawColCJDensity( pt1 , pt2 , i1 , m_fDensityDeltX + sc , m_fDensityDeltY ) ;
								}
							}
						}
						// The same scheme runs along lines using Cell[20]. pt2 steps from corner 3
						// on the top edge and pt1 from corner 0 on the bottom, and the CJ shift
						// goes on y.
						if( lineNum > 0 )
						{
							i1 = lineNum ;
							if( ( Cell[20] != null ) && ( Cell[20].GetCellType( ) == 1 ) )
							{
								Cell[20].SizeToStates( ) ;
								i1 = TGsGlobal.WStates.Parameter.Integer.i ;
								if( i1 > lineNum )
								{
									i1 = lineNum ;
								}
							}
							else { i1 = 0 ; }
							if( i1 > 0 )
							{
								TCoord[] pt1 = new TCoord[i1], pt2 = new TCoord[i1] ;
								if( pt1 != null && pt2 != null )
								{
									for( i = 0 ; i < i1 ; i++ )
									{
										temp = ( lineNum + 1 ) * ( i + 1 ) / ( i1 + 1f ) ;
										if( i >= ( i1 / 2 ) )
										{
											pos = ( short ) ( temp + 0.51f ) ;
										}
										else { pos = ( short ) ( temp + 0.49 ) ; }
										pt2[i].x = sCornercood[3].x + y1 * deltX * pos ;
										pt2[i].y = sCornercood[3].y + y1 * deltY * pos ;
										pt1[i].x = sCornercood[0].x + y1 * deltX * pos ;
										pt1[i].y = sCornercood[0].y + y1 * deltY * pos ;
									}
									if( bDrawACol ) DrawColDensity( pt1 , pt2 , i1 ) ;
									else DrawColCJDensity( pt1 , pt2 , i1 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;
								}
								pt2 = null ;
								pt1 = null ;
							}
						}
					}
				}
			}
		}
		//显示圆柱加密区的钢筋
		public void ShowCircleDensity( bool bDrawACol )
		{
			if( bDrawACol ) { TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer( "柱纵筋" ) ; }
			// As in the rectangular case, ratio is 1 when bDrawACol is true and 1/fCJRatio
			// otherwise.
			float ratio = 1f ;
			if( ! bDrawACol )
			{
				ratio = 1f / TGsGlobal.WStates.ShowParameter.fCJRatio ;
			}
			TCoord[] pt = new TCoord[4] ;
			float sx, deltX, deltY, R, vx, vy, deltDist ;
			short i, j ;
			// sc is added only to m_fDensityDeltY in this method, for the inner hoops.
			float sc = 0.17500001f ;
			sbyte type = 3, diameter = 14, denType = 3, denDiameter = 8 ;
			short number, interval = 100, HoopNum = 200 ;
			// Drawing happens only when Cell[4] is type 1. Its Integer.i is read as the diameter:
			// 600 gives a bar-centre radius sx = 0.3 - deltDist.
			if( ( Cell[3] != null ) && ( Cell[3].GetCellType( ) == 2 ) && ( Cell[4] != null ) && ( Cell[4].GetCellType( ) == 1 ) )
			{
				deltDist = ( 0.5f * TGsGlobal.WStates.ShowParameter.chColSteelWide +
							  TGsGlobal.WStates.ShowParameter.chColDensityWide +
							  TGsGlobal.WStates.ShowParameter.chColProtect ) * 1e-5f *
					TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * ratio ;
				float sR ;
				sR = 5e-6f * TGsGlobal.WStates.ShowParameter.chColSteelWide ;
				Cell[4].SizeToStates( ) ;
				sx = 0.001f * TGsGlobal.WStates.Parameter.Integer.i * 0.5f - deltDist ;
				// Without a type-8 Cell[8] there is no bar count, and neither bars nor hoops are
				// drawn.
				if( ( Cell[8] != null ) && ( Cell[8].GetCellType( ) == 8 ) )
				{
					Cell[8].SizeToStates( ) ;
					number = TGsGlobal.WStates.Parameter.Steel.number ;
					if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
					{
						type = TGsGlobal.WStates.Parameter.Steel.type ;
						diameter = TGsGlobal.WStates.Parameter.Steel.diameter ;
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform( type , diameter ) ;
					}
					if( number > 0 )
					{
						float x1, y1, x2, y2, dz ;
						x1 = y1 = x2 = y2 = 0f ;
						// Bars are spaced at equal angles dz = 2π/number, starting at π/2 (user
						// +y) and turning counter-clockwise in user coordinates. For number = 8
						// the step is π/4.
						dz = 6.283185f / number ;
						for( i = 0 ; i < number ; i++ )
						{
							deltX = sx * ( float ) Math.Cos( 1.5707963f + i * dz ) ;
							deltY = sx * ( float ) Math.Sin( 1.5707963f + i * dz ) ;
							UserToDevice( deltX , deltY , out vx , out vy ) ;
							if( bDrawACol )
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(
									0f , sR , vx , vy , false ) ;
							// The device positions of bars number/2 and number/2+1 are kept for
							// DrawCircleDensity. For number = 8, these are bars 4 and 5, at 3π/2
							// and 7π/4.
							if( i == ( number / 2 ) )
							{
								x1 = vx ;
								y1 = vy ;
							}
							else if( i == ( number / 2 + 1 ) )
							{
								x2 = vx ;
								y2 = vy ;
							}
						}
						// R is the device radius, taken from the x difference. deltX and deltY
						// then hold the device centre of (0, 0).
						UserToDevice( 0f , 0f , out deltX , out deltY ) ;
						UserToDevice( sx , 0f , out vx , out vy ) ;
						R = ( float ) Math.Abs( vx - deltX ) ;
						UserToDevice( 0f , 0f , out deltX , out deltY ) ;
						// The hoop data is read as in the rectangular method, except that the
						// Cell[16] interval is stored in interval.
						if( TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1 )
						{
							if( ( Cell[16] != null ) && ( Cell[16].GetCellType( ) == 9 ) )
							{
								Cell[16].SizeToStates( ) ;
								denType = TGsGlobal.WStates.Parameter.Density.type ;
								denDiameter = TGsGlobal.WStates.Parameter.Density.diameter ;
								interval = TGsGlobal.WStates.Parameter.Density.interval ;
							}
							if( ( Cell[15] != null ) && ( Cell[15].GetCellType( ) == 9 ) )
							{
								Cell[15].SizeToStates( ) ;
								HoopNum = TGsGlobal.WStates.Parameter.Density.interval ;
							}
							TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform( denType , denDiameter , interval , HoopNum ) ;
						}
						// The non-drawing path shifts both saved bars and the centre by
						// m_fDensityDeltX and m_fDensityDeltY.
						if( bDrawACol )
						{
							TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer( "柱钢筋" ) ;
							DrawCircleDensity( x1 , y1 , x2 , y2 , R , deltX , deltY ) ;
						}
						else
						{
							DrawCircleDensity( x1 + m_fDensityDeltX , y1 + m_fDensityDeltY ,
								x2 + m_fDensityDeltX , y2 + m_fDensityDeltY , R , deltX +
							  m_fDensityDeltX , deltY + m_fDensityDeltY ) ;
						}

						// Cell[3] is reloaded to read the hoop code. "K" with 4 or more bars gives
						// one inner hoop, and "KK" (which also contains "K") with 8 or more bars
						// gives two. A type-1 Cell[19] overrides the count without clamping.
						Cell[3].SizeToStates( ) ;
						if( ( TGsGlobal.WStates.Parameter.MyString.str.Contains( "K" ) ) && ( number >= 4 ) )
						{
							short i1 = 1 ;
							if( TGsGlobal.WStates.Parameter.MyString.str.Contains( "KK" ) && ( number >= 8 ) )
							{
								i1 = 2 ;
							}
							if( ( Cell[19] != null ) && ( Cell[19].GetCellType( ) == 1 ) )
							{
								Cell[19].SizeToStates( ) ;
								i1 = TGsGlobal.WStates.Parameter.Integer.i ;
							}
							for( j = 0 ; j < i1 ; j++ )
							{
								// Hoop j joins bars at indices s, number/2-s, number/2+s and
								// number-s, where s is number/8 rounded, each shifted by
								// j*number/8 in float arithmetic. For number = 8, s = 1: j = 0
								// gives bars 1, 3, 5, 7, and j = 1 gives 2, 4, 6, 8 (bar 8 lands
								// on bar 0).
								deltX = sx * ( float ) Math.Cos( 1.5707963f + ( ( short ) ( number / 8.0f + 0.5f ) + j *
									   number / 8.0f ) * dz ) ;
								deltY = sx * ( float ) Math.Sin( 1.5707963f + ( ( short ) ( number / 8.0f + 0.5f ) + j *
									  number / 8.0f ) * dz ) ;
								UserToDevice( deltX , deltY , out vx , out vy ) ;
								pt[0].x = vx ;
								pt[0].y = vy ;
								deltX = sx * ( float ) Math.Cos( 1.5707963f + ( number / 2 - ( short ) ( number / 8.0f + 0.5f ) + j *
									   number / 8.0f ) * dz ) ;
								deltY = sx * ( float ) Math.Sin( 1.5707963f + ( number / 2 - ( short ) ( number / 8.0f + 0.5f ) + j *
									  number / 8.0f ) * dz ) ;
								UserToDevice( deltX , deltY , out vx , out vy ) ;
								pt[1].x = vx ;
								pt[1].y = vy ;
								deltX = sx * ( float ) Math.Cos( 1.5707963f + ( number / 2 + ( short ) ( number / 8.0f + 0.5f ) + j *
									   number / 8.0f ) * dz ) ;
								deltY = sx * ( float ) Math.Sin( 1.5707963f + ( number / 2 + ( short ) ( number / 8.0f + 0.5f ) + j *
									  number / 8.0f ) * dz ) ;
								UserToDevice( deltX , deltY , out vx , out vy ) ;
								pt[2].x = vx ;
								pt[2].y = vy ;
								deltX = sx * ( float ) Math.Cos( 1.5707963f + ( number - ( short ) ( number / 8.0f + 0.5f ) + j *
									   number / 8.0f ) * dz ) ;
								deltY = sx * ( float ) Math.Sin( 1.5707963f + ( number - ( short ) ( number / 8.0f + 0.5f ) + j *
									  number / 8.0f ) * dz ) ;
								UserToDevice( deltX , deltY , out vx , out vy ) ;
								pt[3].x = vx ;
								pt[3].y = vy ;
								// The non-drawing path shifts the inner hoop by m_fDensityDeltX
								// and by m_fDensityDeltY plus sc.
								if( bDrawACol ) DrawColDensity( pt , 4 , false , 1 ) ;
								else DrawColCJDensity( pt , 4 , m_fDensityDeltX , m_fDensityDeltY + sc ) ;
							}
						}
					}
				}
			}
		}
	}
}
