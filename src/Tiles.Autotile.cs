/*
 * Picks texture-atlas cells for a grid of autotiled tiles and structures, and uploads the finished
 * UV and color data to the meshes. findCorrectTile turns an 8-bit neighbour code into a column of
 * the row held in texY, and for Hull tiles it can swap in a different column based on the
 * HullCorner tile one row below. getStripeVector picks a structure cell as an offset from
 * textureStructure, using each tile's current structureType or its pending toBecome value.
 * updateTileMesh only copies the UV lists and color arrays already held in fields, so those must
 * be filled before it is called.
 */
using UnityEngine;
using System.Xml.Serialization;



public partial class Tiles : MonoBehaviour {


	/// <summary>
	/// Returns (column, texY) for a tileCalc code between 0 and 255. The branches are grouped by
	/// the low four bits of the code, and some groups also test one or two higher bits. Many groups
	/// first check for a Hull tile sitting on a HullCorner tile and return a different column. The
	/// first matching branch returns, so the order of the branches only matters where a value could
	/// match more than one.
	/// </summary>
	private Vector2 findCorrectTile (int tileCalc, int x, int y) {
		
		// Covers all sixteen multiples of 16 (0, 16, …, 240), so any code whose low four bits are
		// all zero maps to column 1, whatever the upper bits are.
		if(tileCalc == 0 || tileCalc == 240 || tileCalc == 176 || tileCalc == 48 || tileCalc == 144 || tileCalc == 224 || tileCalc == 208 || tileCalc == 96 || tileCalc == 16 || tileCalc == 128 || tileCalc == 32 || tileCalc == 64 || tileCalc == 192 || tileCalc == 112 || tileCalc == 160 || tileCalc == 80) {
			return new Vector2(1,texY);
		}
		
		// Only the all-bits-set code gets column 2. The other codes with low nibble 15 have their
		// own branches further down.
		if(tileCalc == 255) {
			return new Vector2(2,texY);
		}
		
		
		// Covers every code whose low nibble is 5 (0x05 through 0xF5), so the upper bits are
		// ignored here, apart from the Hull override below.
		if(tileCalc == 5 || tileCalc == 101 || tileCalc == 149 || tileCalc == 53 || tileCalc == 197 || tileCalc == 117 || tileCalc == 69 || tileCalc == 21 || tileCalc == 245 || tileCalc == 181 || tileCalc == 133 || tileCalc == 85 || tileCalc == 37 || tileCalc == 165 || tileCalc == 213 || tileCalc == 21 || tileCalc == 229) {
			
			// The override applies when the tile at (x,y) is Hull and the tile at (x,y-1) is
			// HullCorner, compared either both by tileType or both by toBecome. A tileType Hull
			// over a toBecome HullCorner does not match. Because of short-circuiting, row y-1 and
			// its structureParts[0] are read only when the current tile is, or is becoming, Hull.
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (62, texY);
				}
			}
			
			// Repeats the same Hull/HullCorner test, this time for a corner z of 3. Since z cannot
			// be both 2 and 3, these two checks never compete, and their order does not change the
			// result.
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (63, texY);
				}
			}
			
			// Used when there is no Hull/HullCorner pairing, or when the corner's z is neither 2
			// nor 3.
			return new Vector2(3, texY);
		}
		
		// Covers every code whose low nibble is 10 (0x0A through 0xFA), so the result depends only
		// on those four bits.
		if(tileCalc == 10 || tileCalc == 58 || tileCalc == 154 || tileCalc == 106 || tileCalc == 26 || tileCalc == 42 || tileCalc == 186 || tileCalc == 250 || tileCalc == 170 || tileCalc == 74 || tileCalc == 90 || tileCalc == 138 || tileCalc == 218 || tileCalc == 202 || tileCalc == 234 || tileCalc == 122) {
			return new Vector2(4, texY);
		}
		
		// Low nibble 3 is split on bit 32: these eight codes have that bit clear. For example, 19
		// (0x13) lands here as column 5, while 35 (0x23) goes to column 6.
		if(tileCalc == 3 || tileCalc == 67 || tileCalc == 83 || tileCalc == 19 || tileCalc == 147 || tileCalc == 195 || tileCalc == 211 || tileCalc == 131) {
			return new Vector2(5, texY);
		}
		
		// The other half of low nibble 3, with bit 32 set.
		if(tileCalc == 35 || tileCalc == 51 || tileCalc == 115 || tileCalc == 243 || tileCalc == 99 || tileCalc == 227 || tileCalc == 163 || tileCalc == 179) {
			return new Vector2(6, texY);
		}
		
		// Low nibble 9 is split on bit 16: this branch holds the eight codes with bit 16 set, for
		// example 25 (0x19).
		if(tileCalc == 25 || tileCalc == 57 || tileCalc == 185 || tileCalc == 153 || tileCalc == 217 || tileCalc == 249 || tileCalc == 89 || tileCalc == 121) {
			return new Vector2(7, texY);
		}
		
		// Low nibble 9 with bit 16 clear, for example 9 or 137 (0x89).
		if(tileCalc == 9 || tileCalc == 137 || tileCalc == 169 || tileCalc == 41 || tileCalc == 233 || tileCalc == 201 || tileCalc == 105 || tileCalc == 73) {
			return new Vector2(8, texY);
		}
		
		// Low nibble 6 is split on bit 64: this branch holds the eight codes with that bit clear,
		// such as 150 (0x96).
		if(tileCalc == 6 || tileCalc == 38 || tileCalc == 134 || tileCalc == 150 || tileCalc == 182 || tileCalc == 166 || tileCalc == 54 || tileCalc == 22) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (70, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (71, texY);
				}
			}
			
			return new Vector2(9, texY);
		}
		
		// Low nibble 6 with bit 64 set, for example 70 (0x46). Only a corner z of 3 has an
		// alternate column in this group.
		if(tileCalc == 70 || tileCalc == 198 || tileCalc == 230 || tileCalc == 102 || tileCalc == 214 || tileCalc == 118 || tileCalc == 246 || tileCalc == 86) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (74, texY);
				}
			}
			
			return new Vector2(10, texY);
		}
		
		// Low nibble 12 is split on bit 128: this branch holds the eight codes with that bit set,
		// for example 140 (0x8C).
		if(tileCalc == 140 || tileCalc == 156 || tileCalc == 204 || tileCalc == 220 || tileCalc == 188 || tileCalc == 252 || tileCalc == 236 || tileCalc == 172) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (75, texY);
				}
			}
			
			return new Vector2(11, texY);
		}
		
		// Low nibble 12 with bit 128 clear, for example 28 (0x1C).
		if(tileCalc == 12 || tileCalc == 28 || tileCalc == 92 || tileCalc == 76 || tileCalc == 124 || tileCalc == 60 || tileCalc == 108 || tileCalc == 44) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (72, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (73, texY);
				}
			}
			
			return new Vector2(12, texY);
		}
		
		// Low nibble 14 is split four ways on bits 64 and 128, and bits 16 and 32 are ignored.
		// This branch covers both bits clear: 14, 30, 46 and 62.
		if(tileCalc == 14 || tileCalc == 62 || tileCalc == 46 || tileCalc == 30) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (76, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (77, texY);
				}
			}
			
			return new Vector2(13, texY);
		}
		
		// Low nibble 11 with bits 16 and 32 both clear. The three other combinations of those two
		// bits go to columns 29, 28 and 32.
		if(tileCalc == 11 || tileCalc == 203 || tileCalc == 75 || tileCalc == 139) {
			return new Vector2(14, texY);
		}
		
		// Low nibble 7 with bits 32 and 64 both clear. For example, 151 (0x97) lands here, because
		// bits 16 and 128 do not matter for this nibble.
		if(tileCalc == 7 || tileCalc == 151 || tileCalc == 23 || tileCalc == 135) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (80, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (82, texY);
				}
			}
			
			return new Vector2(15, texY);
		}
		
		// Low nibble 13 with bits 16 and 128 both clear. Here the z == 3 check comes first, which
		// makes no difference to the outcome.
		if(tileCalc == 13 || tileCalc == 109 || tileCalc == 45 || tileCalc == 77) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (81, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (83, texY);
				}
			}
			
			return new Vector2(16, texY);
		}
		
		// Covers every code whose low nibble is 4 (0x04 through 0xF4).
		if(tileCalc == 4 || tileCalc == 196 || tileCalc == 68 || tileCalc == 132 || tileCalc == 212 || tileCalc == 100 || tileCalc == 84 || tileCalc == 148 || tileCalc == 20 || tileCalc == 52 || tileCalc == 180 || tileCalc == 244 || tileCalc == 228 || tileCalc == 36 || tileCalc == 116 || tileCalc == 164) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (88, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (89, texY);
				}
			}
			
			return new Vector2(17, texY);
		}
		
		// Covers every code whose low nibble is 1. The next two branches do the same for nibbles 2
		// and 8.
		if(tileCalc == 1 || tileCalc == 49 || tileCalc == 17 || tileCalc == 33 || tileCalc == 113 || tileCalc == 177 || tileCalc == 145 || tileCalc == 97 || tileCalc == 161 || tileCalc == 65 || tileCalc == 209 || tileCalc == 129 || tileCalc == 193 || tileCalc == 225 || tileCalc == 241 || tileCalc == 81) {
			return new Vector2(18, texY);
		}
		
		if(tileCalc == 2 || tileCalc == 98 || tileCalc == 34 || tileCalc == 50 || tileCalc == 194 || tileCalc == 66 || tileCalc == 18 || tileCalc == 146 || tileCalc == 178 || tileCalc == 242 || tileCalc == 114 || tileCalc == 210 || tileCalc == 130 || tileCalc == 226 || tileCalc == 162 || tileCalc == 82) {
			return new Vector2(19, texY);
		}
		
		if(tileCalc == 8 || tileCalc == 152 || tileCalc == 24 || tileCalc == 136 || tileCalc == 200 || tileCalc == 56 || tileCalc == 184 || tileCalc == 168 || tileCalc == 40 || tileCalc == 104 || tileCalc == 232 || tileCalc == 248 || tileCalc == 216 || tileCalc == 72 || tileCalc == 120 || tileCalc == 88) {
			return new Vector2(20, texY);
		}
		
		// Each of the sixteen codes with low nibble 15 is matched on its own from here on, because
		// every upper bit changes the column.
		if(tileCalc == 15) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (92, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (93, texY);
				}
			}
			
			return new Vector2(21, texY);
		}
		
		if(tileCalc == 111) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (100, texY);
				}
			}
			
			return new Vector2(22, texY);
		}
		
		if(tileCalc == 159) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (101, texY);
				}
			}
			
			return new Vector2(23, texY);
		}
		
		if(tileCalc == 79) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (90, texY);
				}
			}
			
			return new Vector2(24, texY);
		}
		
		if(tileCalc == 143) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (91, texY);
				}
			}
			
			return new Vector2(25, texY);
		}
		
		if(tileCalc == 47) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (84, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (86, texY);
				}
			}
			
			return new Vector2(26, texY);
		}
		
		if(tileCalc == 31) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (87, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (85, texY);
				}
			}
			
			return new Vector2(27, texY);
		}
		
		if(tileCalc == 43 || tileCalc == 171 || tileCalc == 107 || tileCalc == 235) {
			return new Vector2(28, texY);
		}
		
		if(tileCalc == 27 || tileCalc == 91 || tileCalc == 219 || tileCalc == 155) {
			return new Vector2(29, texY);
		}
		
		// Low nibble 14 with bit 64 set and bit 128 clear.
		if(tileCalc == 78 || tileCalc == 94 || tileCalc == 126 || tileCalc == 110) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (79, texY);
				}
			}
			
			return new Vector2(30, texY);
		}
		
		// Low nibble 14 with bit 128 set and bit 64 clear. Both bits set falls through to column
		// 33.
		if(tileCalc == 142 || tileCalc == 174 || tileCalc == 158 || tileCalc == 190) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (78, texY);
				}
			}
			
			return new Vector2(31, texY);
		}
		
		if(tileCalc == 59 || tileCalc == 123 || tileCalc == 251 || tileCalc == 187 || tileCalc == 251) {
			return new Vector2(32, texY);
		}
		
		if(tileCalc == 206 || tileCalc == 222 || tileCalc == 254 || tileCalc == 238) {
			return new Vector2(33, texY);
		}
		
		// Low nibble 7 with bit 64 set and bit 32 clear. Bit 32 alone is handled by column 36, and
		// both bits by column 38.
		if(tileCalc == 71 || tileCalc == 215 || tileCalc == 199 || tileCalc == 87) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (94, texY);
				}
			}
			
			return new Vector2(34, texY);
		}
		
		if(tileCalc == 141 || tileCalc == 173 || tileCalc == 205 || tileCalc == 237) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (95, texY);
				}
			}
			
			return new Vector2(35, texY);
		}
		
		if(tileCalc == 39 || tileCalc == 167 || tileCalc == 183 || tileCalc == 55) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (64, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (65, texY);
				}
			}
			
			return new Vector2(36, texY);
		}
		
		if(tileCalc == 29 || tileCalc == 93 || tileCalc == 125 || tileCalc == 61) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (67, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (66, texY);
				}
			}
			
			return new Vector2(37, texY);
		}
		
		if(tileCalc == 103 || tileCalc == 119 || tileCalc == 231 || tileCalc == 247) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (96, texY);
				}
			}
			
			return new Vector2(38, texY);
		}
		
		if(tileCalc == 157 || tileCalc == 189 || tileCalc == 221 || tileCalc == 253) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (97, texY);
				}
			}
			
			return new Vector2(39, texY);
		}
		
		if(tileCalc == 95) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (98, texY);
				}
			}
			
			return new Vector2(40, texY);
		}
		
		if(tileCalc == 175) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (99, texY);
				}
			}
			
			return new Vector2(41, texY);
		}
		
		if(tileCalc == 63) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (60, texY);
				}
			}
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (61, texY);
				}
			}
			
			return new Vector2(42, texY);
		}
		
		if(tileCalc == 207) {
			return new Vector2(43, texY);
		}
		
		if(tileCalc == 127) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 3){
					return new Vector2 (69, texY);
				}
			}
			
			return new Vector2(44, texY);
		}
		
		if(tileCalc == 191) {
			
			if (tiles[x,y].tileType == "Hull" && tiles[x,y-1].tileType == "HullCorner" || tiles[x,y].toBecome == "Hull" && tiles[x,y-1].toBecome == "HullCorner"){
				if (tiles[x,y-1].structureParts[0].z == 2){
					return new Vector2 (68, texY);
				}
			}
			
			return new Vector2(45, texY);
		}
		
		if(tileCalc == 239) {
			return new Vector2(46, texY);
		}
		
		if(tileCalc == 223) {
			return new Vector2(47, texY);
		}
		
		// The branches above cover each of the 256 values from 0 to 255. So zero comes back only
		// for a code outside that range.
		return Vector2.zero;
	}



	/// <summary>
	/// Copies the prepared UV lists and color arrays into one or more meshes, chosen by the
	/// selector string. "All" refreshes all five meshes. An unrecognised string changes nothing.
	/// Unity requires each array to match the vertex count of the mesh it is assigned to.
	/// </summary>
	public void updateTileMesh (string type){
		
		if (type == "All"|| type == "Tiles"){
			
			//Texture the tiles
			
			mesh.uv = newUV.ToArray();

			// The tile colors are assigned in the same call as the UVs, so changing a tile's
			// appearance needs only one selector.
			mesh.colors = colorsTiles;
		}
		
		// Both "Structure" and "Structures" are accepted, and either one refreshes the normal
		// structure mesh as well as the mode mesh.
		if (type == "All" || type == "Structure" || type == "Structures"){
			
			meshStructure.uv = newUVStructures.ToArray();
			meshStructure.colors = colorsStructures;
			
			// The mode mesh has its own UV list and color array, but it is refreshed under the
			// same selector as the structure mesh, so the two stay in step.
			meshStructureMode.uv = newUVStructuresMode.ToArray();
			meshStructureMode.colors = colorsStructuresMode;
		}
		
		// The exterior mesh is refreshed only by "Exterior" or "All".
		if (type == "All" || type == "Exterior"){
			
			meshExterior.uv = newUVExterior.ToArray();
			meshExterior.colors = colorsExterior;
		}
		
		// The environment mesh is refreshed only by "Environment" or "All".
		if (type == "All" || type == "Environment"){
			
			meshEnvironment.uv = newUVEnvironment.ToArray();
			meshEnvironment.colors = colorsEnvironment;
		}
	}

	/// <summary>
	/// Returns the atlas cell for the structure on tile (x,y), as an offset from the
	/// textureStructure field. A tile matches if either its current structureType or its pending
	/// toBecome has the name, so a structure still being built already gets its final cell. The
	/// first matching group wins.
	/// </summary>
	private Vector2 getStripeVector (int x, int y){

		// All of these structure names share the cell two rows below textureStructure. For
		// example, with textureStructure at (10,5), an SRailgun gets (10,7).
		if (tiles[x,y].structureType == "SLaser" || tiles[x,y].toBecome == "SLaser" || tiles[x,y].structureType == "STorpedo" || tiles[x,y].toBecome == "STorpedo"|| tiles[x,y].structureType == "SRocket" || tiles[x,y].toBecome == "SRocket" || tiles[x,y].structureType == "SPlasma" || tiles[x,y].toBecome == "SPlasma"|| tiles[x,y].structureType == "SRailgun" || tiles[x,y].toBecome == "SRailgun" || tiles[x,y].structureType == "SEMP" || tiles[x,y].toBecome == "SEMP" || tiles[x,y].structureType == "SChaingun" || tiles[x,y].toBecome == "SChaingun" || tiles[x,y].structureType == "SMiningLaser" || tiles[x,y].toBecome == "SMiningLaser" || tiles[x,y].structureType == "CaptainsChair" || tiles[x,y].toBecome == "CaptainsChair") {
			return new Vector2 (textureStructure.x,textureStructure.y+2);
		}
		
		// WarpDrive and LEngine return the same cell, four columns right of textureStructure. With
		// (10,5) that is (14,5).
		if (tiles[x,y].structureType == "WarpDrive"  || tiles[x,y].toBecome == "WarpDrive") {
			return new Vector2 (textureStructure.x+4,textureStructure.y);
		}
		
		// CargoRack is offset one column and three rows. With (10,5) it gets (11,8).
		if (tiles[x,y].structureType == "CargoRack" || tiles[x,y].toBecome == "CargoRack") {
			return new Vector2 (textureStructure.x+1,textureStructure.y+3);
		}
		
		// CommsArray and Radar share the cell three rows down in the same column.
		if (tiles[x,y].structureType == "CommsArray" || tiles[x,y].toBecome == "CommsArray" || tiles[x,y].structureType == "Radar" || tiles[x,y].toBecome == "Radar") {
			return new Vector2 (textureStructure.x, textureStructure.y+3);
		}
		
		if (tiles[x,y].structureType == "LEngine" || tiles[x,y].toBecome == "LEngine") {
			return new Vector2 (textureStructure.x+4, textureStructure.y);
		}
		
		// Door is the only case that ignores textureStructure and always returns the fixed cell
		// (23,9).
		if (tiles[x,y].structureType == "Door" || tiles[x,y].toBecome == "Door") {
			return new Vector2(23,9);
		}
		
		// HullBrace uses the cell one row below textureStructure.
		if (tiles[x,y].structureType == "HullBrace" || tiles[x,y].toBecome == "HullBrace") {
			return new Vector2 (textureStructure.x,textureStructure.y+1);
		}
		
		// These names resolve to the same two-rows-down cell as the weapon group above.
		if (tiles[x,y].structureType == "MiningExtender" || tiles[x,y].toBecome == "MiningExtender" || tiles[x,y].structureType == "EnergyPenetration" || tiles[x,y].toBecome == "EnergyPenetration"|| tiles[x,y].structureType == "ProjectilePenetration" || tiles[x,y].toBecome == "ProjectilePenetration"|| tiles[x,y].structureType == "ExplosivePenetration" || tiles[x,y].toBecome == "ExplosivePenetration" || tiles[x,y].structureType == "ShieldAmplifier" || tiles[x,y].toBecome == "ShieldAmplifier"|| tiles[x,y].structureType == "ArmorAmplifier" || tiles[x,y].toBecome == "ArmorAmplifier"){
			return new Vector2 (textureStructure.x,textureStructure.y+2);
		}

		// MHeatVent is the only case that moves left, by two columns. With (10,5) it gets (8,8).
		if (tiles[x,y].structureType == "MHeatVent" || tiles[x,y].toBecome == "MHeatVent"){
			return new Vector2 (textureStructure.x -2,textureStructure.y+3);
		}

		// Any other structure name, including an empty one, falls back to the cell four rows below
		// textureStructure.
		return new Vector2 (textureStructure.x, textureStructure.y+4);
	}
}
