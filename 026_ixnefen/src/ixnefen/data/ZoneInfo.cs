using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Security;
using System.Collections;
using System.Runtime.Versioning;
using ixnefen.err;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
public class ZoneInfo {
    public const int tempAux         =   0;
    private const int tempAux2       =   1;
    private const int tempAux3       =   2;
    private const int tempAux4       =   3;
    private const int tempAux5       =   4;
    private const int tempAux6       =   5;
    private const int tempAux7       =   6;
    private const int tempAux8       =   7;
    private const int tempAux9       =   8;
    private const int tempAux10      =   9;
    private const int tempAux11      =  10;
    private const int tempAux12      =  11;
    private const int tempAux13      =  12;
    private const int tempAux14      =  13;
    private const int tempAux15      =  14;
    private const int tempAux16      =  15;
    private const int tempAux17      =  16;
    private const int tempAux18      =  17;
    private const int tempAux19      =  18;
    private const int tempAux20      =  19;
    private const int tempAux21      =  20;
    private const int tempAux22      =  21;
    private const int tempAux23      =  22;
    private const int tempAux24      =  23;
    private const int tempAux25      =  24;
    private const int tempAux26      =  25;
    private const int tempAux27      =  26;
    private const int tempAux28      =  27;
    private const int tempAux29      =  28;
    private const int tempAux30      =  29;
    private const int tempAux31      =  30;
    private const int tempAux32      =  31;
    private const int tempAux33      =  32;
    private const int tempAux34      =  33;
    private const int tempAux35      =  34;
    private const int tempAux36      =  35;
    private const int tempAux37      =  36;
    private const int tempAux38      =  37;
    private const int tempAux39      =  38;
    private const int tempAux40      =  39;
    private const int tempAux41      =  40;
    private const int tempAux42      =  41;
    private const int tempAux43      =  42;
    private const int tempAux44      =  43;
    private const int tempAux45      =  44;
    private const int tempAux46      =  45;
    private const int tempAux47      =  46;
    private const int tempAux48      =  47;
    private const int tempAux49      =  48;
    private const int tempAux50      =  49;
    private const int tempAux51      =  50;
    private const int tempAux52      =  51;
    private const int tempAux53      =  52;
    private const int tempAux54      =  53;
    private const int tempAux55      =  54;
    private const int tempAux56      =  55;
    private const int tempAux57      =  56;
    private const int tempAux58      =  57;
    private const int tempAux59      =  58;
    private const int tempAux60      =  59;
    private const int tempAux61      =  60;
    private const int tempAux62      =  61;
    private const int tempAux63      =  62;
    private const int tempAux64      =  63;
    private const int tempAux65      =  64;
    private const int tempAux66      =  65;
    private const int tempAux67      =  66;
    private const int tempAux68      =  67;
    private const int tempAux69      =  68;
    private const int tempAux70      =  69;
    private const int tempAux71      =  70;
    private const int tempAux72      =  71;
    private const int tempAux73      =  72;
    private const int tempAux74      =  73;
    private const int tempAux75      =  74;
    private const int tempAux76      =  75;
    private const int tempAux77      =  76;
    private const int tempAux78      =  77;
    private const int tempAux79      =  78;
    private const int tempAux80      =  79;
    private const int tempAux81      =  80;
    private const int tempAux82      =  81;
    private const int tempAux83      =  82;
    private const int tempAux84      =  83;
    private const int tempAux85      =  84;
    private const int tempAux86      =  85;
    private const int tempAux87      =  86;
    private const int tempAux88      =  87;
    private const int tempAux89      =  88;
    private const int tempAux90      =  89;
    private const int tempAux91      =  90;
    private const int tempAux92      =  91;
    private const int tempAux93      =  92;
    private const int tempAux94      =  93;
    private const int tempAux95      =  94;
    private const int tempAux96      =  95;
    private const int tempAux97      =  96;
    private const int tempAux98      =  97;
    private const int tempAux99      =  98;
    private const int tempAux100     =  99;
    private const int tempAux101     = 100;
    private const int tempAux102     = 101;
    private const int tempAux103     = 102;
    private const int tempAux104     = 103;
    private const int tempAux105     = 104;
    private const int tempAux106     = 105;
    private const int tempAux107     = 106;
    private const int tempAux108     = 107;
    private const int tempAux109     = 108;
    private const int tempAux110     = 109;
    private const int tempAux111     = 110;
    private const int tempAux112     = 111;
    private const int tempAux113     = 112;
    private const int tempAux114     = 113;
    private const int tempAux115     = 114;
    private const int tempAux116     = 115;
    private const int tempAux117     = 116;
    private const int tempAux118     = 117;
    private const int tempAux119     = 118;
    private const int tempAux120     = 119;
    private const int tempAux121     = 120;
    private const int tempAux122     = 121;
    private const int tempAux123     = 122;
    private const int tempAux124     = 123;
    private const int tempAux125     = 124;
    private const int tempAux126     = 125;
    private const int tempAux127     = 126;
    private const int tempAux128     = 127;
    private const int tempAux129     = 128;
    private const int tempAux130     = 129;
    private const int tempAux131     = 130;
    private const int tempAux132     = 131;
    private const int tempAux133     = 132;
    private const int tempAux134     = 133;
    private const int tempAux135     = 134;
    private const int tempAux136     = 135;
    private const int tempAux137     = 136;
    private const int tempAux138     = 137;
    private const int tempAux139     = 138;
    private const int tempAux140     = 139;
    private const int tempAux141     = 140;
    private const int tempAux142     = 141;
    private const int tempAux143     = 142;
    private const int tempAux144     = 143;
    private const int tempAux145     = 144;
    private const int tempAux146     = 145;
    private const int tempAux147     = 146;
    private const int tempAux148     = 147;
    private const int tempAux149     = 148;
    private const int tempAux150     = 149;
    private const int tempAux151     = 150;
    private const int tempAux152     = 151;
    private const int tempAux153     = 152;
    private const int tempAux154     = 153;
    private const int tempAux155     = 154;
    private const int tempAux156     = 155;
    private const int tempAux157     = 156;
    private const int tempAux158     = 157;
    private const int tempAux159     = 158;
    private const int tempAux160     = 159;
    private const int tempAux161     = 160;
    private const int tempAux162     = 161;
    private const int tempAux163     = 162;
    private const int tempAux164     = 163;
    private const int tempAux165     = 164;
    private const int tempAux166     = 165;
    private const int tempAux167     = 166;
    private const int tempAux168     = 167;
    private const int tempAux169     = 168;
    private const int tempAux170     = 169;
    private const int tempAux171     = 170;
    private const int tempAux172     = 171;
    private const int tempAux173     = 172;
    private const int tempAux174     = 173;
    private const int tempAux175     = 174;
    private const int tempAux176     = 175;
    private const int tempAux177     = 176;
    private const int tempAux178     = 177;
    private const int tempAux179     = 178;
    private const int tempAux180     = 179;
    private const int tempAux181     = 180;
    private const int tempAux182     = 181;
    private const int tempAux183     = 182;
    private const int tempAux184     = 183;
    private const int tempAux185     = 184;
    private const int tempAux186     = 185;
    private const int tempAux187     = 186;
    private const int tempAux188     = 187;
    private const int tempAux189     = 188;
    private const int tempAux190     = 189;
    private const int tempAux191     = 190;
    private const int tempAux192     = 191;
    private const int tempAux193     = 192;
    private const int tempAux194     = 193;
    private const int tempAux195     = 194;
    private const int tempAux196     = 195;
    private const int tempAux197     = 196;
    private const int tempAux198     = 197;
    private const int tempAux199     = 198;
    private const int tempAux200     = 199;
    private const int tempAux201     = 200;
    private const int tempAux202     = 201;
    private const int tempAux203     = 202;
    private const int tempAux204     = 203;
    private const int tempAux205     = 204;
    private const int tempAux206     = 205;
    private const int tempAux207     = 206;
    private const int tempAux208     = 207;
    private const int tempAux209     = 208;
    private const int tempAux210     = 209;
    private const int tempAux211     = 210;
    private const int tempAux212     = 211;
    private const int tempAux213     = 212;
    private const int tempAux214     = 213;
    private const int tempAux215     = 214;
    private const int tempAux216     = 215;
    private const int tempAux217     = 216;
    private const int tempAux218     = 217;
    private const int tempAux219     = 218;
    private const int tempAux220     = 219;
    private const int tempAux221     = 220;
    private const int tempAux222     = 221;
    private const int tempAux223     = 222;
    private const int tempAux224     = 223;
    private const int tempAux225     = 224;
    private const int tempAux226     = 225;
    private const int tempAux227     = 226;
    private const int tempAux228     = 227;
    private const int tempAux229     = 228;
    private const int tempAux230     = 229;
    private const int tempAux231     = 230;
    private const int tempAux232     = 231;
    private const int tempAux233     = 232;
    private const int tempAux234     = 233;
    private const int tempAux235     = 234;
    private const int tempAux236     = 235;
    private const int tempAux237     = 236;
    private const int tempAux238     = 237;
    private const int tempAux239     = 238;
    private const int tempAux240     = 239;
    private const int tempAux241     = 240;
    private const int tempAux242     = 241;
    private const int tempAux243     = 242;
    private const int tempAux244     = 243;
    private const int tempAux245     = 244;
    private const int tempAux246     = 245;
    private const int tempAux247     = 246;
    private const int tempAux248     = 247;
    private const int tempAux249     = 248;
    private const int tempAux250     = 249;
    private const int tempAux251     = 250;
    private const int tempAux252     = 251;
    private const int tempAux253     = 252;
    private const int tempAux254     = 253;
    private const int tempAux255     = 254;
    private const int tempAux256     = 255;
    private const int tempAux257     = 256;
    private const int tempAux258     = 257;
    private const int tempAux259     = 258;
    private const int tempAux260     = 259;
    private const int tempAux261     = 260;
    private const int tempAux262     = 261;
    private const int tempAux263     = 262;
    private const int tempAux264     = 263;
    private const int tempAux265     = 264;
    private const int tempAux266     = 265;
    private const int tempAux267     = 266;
    private const int tempAux268     = 267;
    private const int tempAux269     = 268;
    private const int tempAux270     = 269;
    private const int tempAux271     = 270;
    private const int tempAux272     = 271;
    private const int tempAux273     = 272;
    private const int tempAux274     = 273;
    private const int tempAux275     = 274;
    private const int tempAux276     = 275;
    private const int tempAux277     = 276;
    private const int tempAux278     = 277;
    private const int tempAux279     = 278;
    private const int tempAux280     = 279;
    private const int tempAux281     = 280;
    private const int tempAux282     = 281;
    private const int tempAux283     = 282;
    private const int tempAux284     = 283;
    private const int tempAux285     = 284;
    private const int tempAux286     = 285;
    private const int tempAux287     = 286;
    private const int tempAux288     = 287;
    private const int tempAux289     = 288;
    private const int tempAux290     = 289;
    private const int tempAux291     = 290;
    private const int tempAux292     = 291;
    private const int tempAux293     = 292;
    private const int tempAux294     = 293;
    private const int tempAux295     = 294;
    private const int tempAux296     = 295;
    private const int tempAux297     = 296;
    private const int tempAux298     = 297;
    private const int tempAux299     = 298;
    private const int tempAux300     = 299;
    private const int tempAux301     = 300;
    private const int tempAux302     = 301;
    private const int tempAux303     = 302;
    private const int tempAux304     = 303;
    private const int tempAux305     = 304;
    private const int tempAux306     = 305;
    private const int tempAux307     = 306;
    private const int tempAux308     = 307;
    private const int tempAux309     = 308;
    private const int tempAux310     = 309;
    private const int tempAux311     = 310;
    private const int tempAux312     = 311;
    private const int tempAux313     = 312;
    private const int tempAux314     = 313;
    private const int tempAux315     = 314;
    private const int tempAux316     = 315;
    private const int tempAux317     = 316;
    private const int tempAux318     = 317;
    private const int tempAux319     = 318;
    private const int tempAux320     = 319;
    private const int tempAux321     = 320;
    private const int tempAux322     = 321;
    private const int tempAux323     = 322;
    private const int tempAux324     = 323;
    private const int tempAux325     = 324;
    private const int tempAux326     = 325;
    private const int tempAux327     = 326;
    private const int tempAux328     = 327;
    private const int tempAux329     = 328;
    private const int tempAux330     = 329;
    private const int tempAux331     = 330;
    private const int tempAux332     = 331;
    private const int tempAux333     = 332;
    private const int tempAux334     = 333;
    private const int tempAux335     = 334;
    private const int tempAux336     = 335;
    private const int tempAux337     = 336;
    private const int tempAux338     = 337;
    private const int tempAux339     = 338;
    private const int tempAux340     = 339;
    private const int tempAux341     = 340;
    private const int tempAux342     = 341;
    private const int tempAux343     = 342;
    private const int tempAux344     = 343;
    private const int tempAux345     = 344;
    private const int tempAux346     = 345;
    private const int tempAux347     = 346;
    private const int tempAux348     = 347;
    private const int tempAux349     = 348;
    private const int tempAux350     = 349;
    private const int tempAux351     = 350;
    private const int tempAux352     = 351;
    private const int tempAux353     = 352;
    private const int tempAux354     = 353;
    private const int tempAux355     = 354;
    private const int tempAux356     = 355;
    private const int tempAux357     = 356;
    private const int tempAux358     = 357;
    private const int tempAux359     = 358;
    private const int tempAux360     = 359;
    private const int tempAux361     = 360;
    private const int tempAux362     = 361;
    private const int tempAux363     = 362;
    private const int tempAux364     = 363;
    private const int tempAux365     = 364;
    private const int tempAux366     = 365;
    private const int tempAux367     = 366;
    private const int tempAux368     = 367;
    private const int tempAux369     = 368;
    private const int tempAux370     = 369;
    private const int tempAux371     = 370;
    private const int tempAux372     = 371;
    private const int tempAux373     = 372;
    private const int tempAux374     = 373;
    private const int tempAux375     = 374;
    private const int tempAux376     = 375;
    private const int tempAux377     = 376;
    private const int tempAux378     = 377;
    private const int tempAux379     = 378;
    private const int tempAux380     = 379;
    private const int tempAux381     = 380;
    private const int tempAux382     = 381;
    private const int tempAux383     = 382;
    private const int tempAux384     = 383;
    private const int tempAux385     = 384;
    private const int tempAux386     = 385;
    private const int tempAux387     = 386;
    private const int tempAux388     = 387;
    private const int tempAux389     = 388;
    private const int tempAux390     = 389;
    private const int tempAux391     = 390;
    private const int tempAux392     = 391;
    private const int tempAux393     = 392;
    private const int tempAux394     = 393;
    private const int tempAux395     = 394;
    private const int tempAux396     = 395;
    private const int tempAux397     = 396;
    private const int tempAux398     = 397;
    private const int tempAux399     = 398;
    private const int tempAux400     = 399;
    private const int tempAux401     = 400;
    private const int tempAux402     = 401;
    private const int tempAux403     = 402;
    private const int tempAux404     = 403;
    private const int tempAux405     = 404;
    private const int tempAux406     = 405;
    private const int tempAux407     = 406;
    private const int tempAux408     = 407;
    private const int tempAux409     = 408;
    private const int tempAux410     = 409;
    private const int tempAux411     = 410;
    private const int tempAux412     = 411;
    private const int tempAux413     = 412;
    private const int tempAux414     = 413;
    private const int tempAux415     = 414;
    private const int tempAux416     = 415;
    private const int tempAux417     = 416;
    private const int tempAux418     = 417;
    private const int tempAux419     = 418;
    private const int tempAux420     = 419;
    private const int tempAux421     = 420;
    private const int tempAux422     = 421;
    private const int tempAux423     = 422;
    private const int tempAux424     = 423;
    private const int tempAux425     = 424;
    private const int tempAux426     = 425;
    private const int tempAux427     = 426;
    private const int tempAux428     = 427;
    private const int tempAux429     = 428;
    private const int tempAux430     = 429;
    private const int tempAux431     = 430;
    private const int tempAux432     = 431;
    private const int tempAux433     = 432;
    private const int tempAux434     = 433;
    private const int tempAux435     = 434;
    private const int tempAux436     = 435;
    private const int tempAux437     = 436;
    private const int tempAux438     = 437;
    private const int tempAux439     = 438;
    private const int tempAux440     = 439;
    private const int tempAux441     = 440;
    private const int tempAux442     = 441;
    private const int tempAux443     = 442;
    private const int tempAux444     = 443;
    private const int tempAux445     = 444;
    private const int tempAux446     = 445;
    private const int tempAux447     = 446;
    private const int tempAux448     = 447;
    private const int tempAux449     = 448;
    private const int tempAux450     = 449;
    private const int tempAux451     = 450;
    private const int tempAux452     = 451;
    private const int tempAux453     = 452;
    private const int tempAux454     = 453;
    private const int tempAux455     = 454;
    private const int tempAux456     = 455;
    private const int tempAux457     = 456;
    private const int tempAux458     = 457;
    private const int tempAux459     = 458;
    private const int tempAux460     = 459;
    private const int tempAux461     = 460;
    private const int tempAux462     = 461;
    private const int tempAux463     = 462;
    private const int tempAux464     = 463;
    private const int tempAux465     = 464;
    private const int tempAux466     = 465;
    private const int tempAux467     = 466;
    private const int tempAux468     = 467;
    private const int tempAux469     = 468;
    private const int tempAux470     = 469;
    private const int tempAux471     = 470;
    private const int tempAux472     = 471;
    private const int tempAux473     = 472;
    private const int tempAux474     = 473;
    private const int tempAux475     = 474;
    private const int tempAux476     = 475;
    private const int tempAux477     = 476;
    private const int tempAux478     = 477;
    private const int tempAux479     = 478;
    private const int tempAux480     = 479;
    private const int tempAux481     = 480;
    private const int tempAux482     = 481;
    private const int tempAux483     = 482;
    private const int tempAux484     = 483;
    private const int tempAux485     = 484;
    private const int tempAux486     = 485;
    private const int tempAux487     = 486;
    private const int tempAux488     = 487;
    private const int tempAux489     = 488;
    private const int tempAux490     = 489;
    private const int tempAux491     = 490;
    private const int tempAux492     = 491;
    private const int tempAux493     = 492;
    private const int tempAux494     = 493;
    private const int tempAux495     = 494;
    private const int tempAux496     = 495;
    private const int tempAux497     = 496;
    private const int tempAux498     = 497;
    private const int tempAux499     = 498;
    private const int tempAux500     = 499;
    private const int tempAux501     = 500;
    private const int tempAux502     = 501;
    private const int tempAux503     = 502;
    private const int tempAux504     = 503;
    private const int tempAux505     = 504;
    private const int tempAux506     = 505;
    private const int tempAux507     = 506;
    private const int tempAux508     = 507;
    private const int tempAux509     = 508;
    private const int tempAux510     = 509;
    private const int tempAux511     = 510;
    private const int tempAux512     = 511;
    private const int tempAux513     = 512;
    private const int tempAux514     = 513;
    private const int tempAux515     = 514;
    private const int tempAux516     = 515;
    private const int tempAux517     = 516;
    private const int tempAux518     = 517;
    private const int tempAux519     = 518;
    private const int tempAux520     = 519;
    private const int tempAux521     = 520;
    private const int tempAux522     = 521;
    private const int tempAux523     = 522;
    private const int tempAux524     = 523;
    private const int tempAux525     = 524;
    private const int tempAux526     = 525;
    private const int tempAux527     = 526;
    private const int tempAux528     = 527;
    private const int tempAux529     = 528;
    private const int tempAux530     = 529;
    private const int tempAux531     = 530;
    private const int tempAux532     = 531;
    private const int tempAux533     = 532;
    private const int tempAux534     = 533;
    private const int tempAux535     = 534;
    private const int tempAux536     = 535;
    private const int tempAux537     = 536;
    private const int tempAux538     = 537;
    private const int tempAux539     = 538;
    private const int tempAux540     = 539;
    private const int tempAux541     = 540;
    private const int tempAux542     = 541;
    private const int tempAux543     = 542;
    private const int tempAux544     = 543;
    private const int tempAux545     = 544;
    private const int tempAux546     = 545;
    private const int tempAux547     = 546;
    private const int tempAux548     = 547;
    private const int tempAux549     = 548;
    private const int tempAux550     = 549;
    private const int tempAux551     = 550;
    private const int tempAux552     = 551;
    private const int tempAux553     = 552;
    private const int tempAux554     = 553;
    private const int tempAux555     = 554;
    private const int tempAux556     = 555;
    private const int tempAux557     = 556;
    private const int tempAux558     = 557;
    private const int tempAux559     = 558;
    private const int tempAux560     = 559;
    private const int tempAux561     = 560;
    private const int tempAux562     = 561;
    private const int tempAux563     = 562;
    private const int tempAux564     = 563;
    private const int tempAux565     = 564;
    private const int tempAux566     = 565;
    private const int tempAux567     = 566;
    private const int tempAux568     = 567;
    private const int tempAux569     = 568;
    private const int tempAux570     = 569;
    private const int tempAux571     = 570;
    private const int tempAux572     = 571;
    private const int tempAux573     = 572;
    private const int tempAux574     = 573;
    private const int tempAux575     = 574;
    private const int tempAux576     = 575;
    private const int tempAux577     = 576;
    private const int tempAux578     = 577;
    private const int tempAux579     = 578;
    private const int tempAux580     = 579;
    private const int tempAux581     = 580;
    private const int tempAux582     = 580;
    private const int tempAux583     = 581;
    public static string getZoneNameById(int id) {
        if (zoneTabs[id] == null) {
            return TZ_ID_OFFSET.Name;
        } else {
            return (string)zoneTabs[id];
        }
    }

    public static int getTimeZoneIdByName(string name) {
        if (zoneTabs[name] == null) {
            return TZ_ID_OFFSET.Id;
        } else {
            return (int)zoneTabs[name];
        }
    }

    private static string GetLocalTimeZoneId() {
        Microsoft.Win32.RegistryKey key =
          Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\" +
                                                            "" +
                                                            "CurrentControlSet\\" +
                                                            "" +
                                                            "Control\\TimeZoneInformation");
        string str = (string) key.GetValue("TimeZoneKeyName");
        if (string.IsNullOrEmpty(str)) {
            str = (string) key.GetValue("StandardName");
        }
        key.Close();
        return str;
    }

        private static string convertWindowTimeZonetoTimeZoneID(string name)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            if (currentCulture.IsNeutralCulture)
            {
                currentCulture = CultureInfo.CreateSpecificCulture(currentCulture.TwoLetterISOLanguageName);
            }
            string str2 = null;
            try
            {
                str2 = new RegionInfo(currentCulture.LCID).TwoLetterISORegionName;
            }
            catch
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("convertWindowTimeZonetoTimeZoneID, ", new object[] { currentCulture.LCID });
                }
            }
            if (str2 == null)
            {
                return null;
            }
            string id = TimeZoneInfo.Local.Id;
            if (id.Equals("AUS Central Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Central Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Darwin";
            }
            else if (id.Equals("AUS Eastern Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Sydney";
            }
            else if (id.Equals("AUS Eastern Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Sydney Australia/Melbourne";
            }
            else if (id.Equals("Afghanistan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Kabul";
            }
            else if (id.Equals("Afghanistan Standard Time") && str2.Equals("AF"))
            {
                name = "Asia/Kabul";
            }
            else if (id.Equals("Alaskan Standard Time") && str2.Equals("001"))
            {
                name = "America/Anchorage";
            }
            else if (id.Equals("Alaskan Standard Time") && str2.Equals("US"))
            {
                name = "America/Anchorage America/Juneau America/Nome America/Sitka America/Yakutat";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("BH"))
            {
                name = "Asia/Bahrain";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("KW"))
            {
                name = "Asia/Kuwait";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("QA"))
            {
                name = "Asia/Qatar";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("SA"))
            {
                name = "Asia/Riyadh";
            }
            else if (id.Equals("Arab Standard Time") && str2.Equals("YE"))
            {
                name = "Asia/Aden";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("AE"))
            {
                name = "Asia/Dubai";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("OM"))
            {
                name = "Asia/Muscat";
            }
            else if (id.Equals("Arabian Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-4";
            }
            else if (id.Equals("Arabic Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Arabic Standard Time") && str2.Equals("IQ"))
            {
                name = "Asia/Baghdad";
            }
            else if (id.Equals("Argentina Standard Time") && str2.Equals("001"))
            {
                name = "America/Buenos_Aires";
            }
            else if (id.Equals("Argentina Standard Time") && str2.Equals("AR"))
            {
                name = "America/Buenos_Aires America/Argentina/La_Rioja America/Argentina/Rio_Gallegos America/Argentina/Salta America/Argentina/San_Juan America/Argentina/San_Luis America/Argentina/Tucuman America/Argentina/Ushuaia America/Catamarca America/Cordoba America/Jujuy America/Mendoza";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("001"))
            {
                name = "America/Halifax";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("BM"))
            {
                name = "Atlantic/Bermuda";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("CA"))
            {
                name = "America/Halifax America/Glace_Bay America/Goose_Bay America/Moncton";
            }
            else if (id.Equals("Atlantic Standard Time") && str2.Equals("GL"))
            {
                name = "America/Thule";
            }
            else if (id.Equals("Azerbaijan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Baku";
            }
            else if (id.Equals("Azerbaijan Standard Time") && str2.Equals("AZ"))
            {
                name = "Asia/Baku";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("GL"))
            {
                name = "America/Scoresbysund";
            }
            else if (id.Equals("Azores Standard Time") && str2.Equals("PT"))
            {
                name = "Atlantic/Azores";
            }
            else if (id.Equals("Bahia Standard Time") && str2.Equals("001"))
            {
                name = "America/Bahia";
            }
            else if (id.Equals("Bahia Standard Time") && str2.Equals("BR"))
            {
                name = "America/Bahia";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("BD"))
            {
                name = "Asia/Dhaka";
            }
            else if (id.Equals("Bangladesh Standard Time") && str2.Equals("BT"))
            {
                name = "Asia/Thimphu";
            }
            else if (id.Equals("Canada Central Standard Time") && str2.Equals("001"))
            {
                name = "America/Regina";
            }
            else if (id.Equals("Canada Central Standard Time") && str2.Equals("CA"))
            {
                name = "America/Regina America/Swift_Current";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("CV"))
            {
                name = "Atlantic/Cape_Verde";
            }
            else if (id.Equals("Cape Verde Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+1";
            }
            else if (id.Equals("Caucasus Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Caucasus Standard Time") && str2.Equals("AM"))
            {
                name = "Asia/Yerevan";
            }
            else if (id.Equals("Cen. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Adelaide";
            }
            else if (id.Equals("Cen. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Adelaide Australia/Broken_Hill";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("001"))
            {
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("BZ"))
            {
                name = "America/Belize";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("CR"))
            {
                name = "America/Costa_Rica";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("EC"))
            {
                name = "Pacific/Galapagos";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("GT"))
            {
                name = "America/Guatemala";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("HN"))
            {
                name = "America/Tegucigalpa";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("NI"))
            {
                name = "America/Managua";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("SV"))
            {
                name = "America/El_Salvador";
            }
            else if (id.Equals("Central America Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+6";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Almaty";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Vostok";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("IO"))
            {
                name = "Indian/Chagos";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("KG"))
            {
                name = "Asia/Bishkek";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("KZ"))
            {
                name = "Asia/Almaty Asia/Qyzylorda";
            }
            else if (id.Equals("Central Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-6";
            }
            else if (id.Equals("Central Brazilian Standard Time") && str2.Equals("001"))
            {
                name = "America/Cuiaba";
            }
            else if (id.Equals("Central Brazilian Standard Time") && str2.Equals("BR"))
            {
                name = "America/Cuiaba America/Campo_Grande";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("AL"))
            {
                name = "Europe/Tirane";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("CZ"))
            {
                name = "Europe/Prague";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("HU"))
            {
                name = "Europe/Budapest";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("ME"))
            {
                name = "Europe/Podgorica";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("RS"))
            {
                name = "Europe/Belgrade";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("SI"))
            {
                name = "Europe/Ljubljana";
            }
            else if (id.Equals("Central Europe Standard Time") && str2.Equals("SK"))
            {
                name = "Europe/Bratislava";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("BA"))
            {
                name = "Europe/Sarajevo";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("HR"))
            {
                name = "Europe/Zagreb";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("MK"))
            {
                name = "Europe/Skopje";
            }
            else if (id.Equals("Central European Standard Time") && str2.Equals("PL"))
            {
                name = "Europe/Warsaw";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Macquarie";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("FM"))
            {
                name = "Pacific/Ponape Pacific/Kosrae";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("NC"))
            {
                name = "Pacific/Noumea";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("SB"))
            {
                name = "Pacific/Guadalcanal";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("VU"))
            {
                name = "Pacific/Efate";
            }
            else if (id.Equals("Central Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-11";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("001"))
            {
                name = "America/Chicago";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("CA"))
            {
                name = "America/Winnipeg America/Rainy_River America/Rankin_Inlet America/Resolute";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("MX"))
            {
                name = "America/Matamoros";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("US"))
            {
                name = "America/Chicago America/Indiana/Knox America/Indiana/Tell_City America/Menominee America/North_Dakota/Beulah America/North_Dakota/Center America/North_Dakota/New_Salem";
            }
            else if (id.Equals("Central Standard Time") && str2.Equals("ZZ"))
            {
                name = "CST6CDT";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Mexico_City";
            }
            else if (id.Equals("Central Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Mexico_City America/Bahia_Banderas America/Cancun America/Merida America/Monterrey";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Shanghai";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("CN"))
            {
                name = "Asia/Chongqing";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("HK"))
            {
                name = "Asia/Hong_Kong";
            }
            else if (id.Equals("China Standard Time") && str2.Equals("MO"))
            {
                name = "Asia/Macau";
            }
            else if (id.Equals("Dateline Standard Time") && str2.Equals("001"))
            {
                name = "Etc/GMT+12";
            }
            else if (id.Equals("Dateline Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+12";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Syowa";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("DJ"))
            {
                name = "Africa/Djibouti";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ER"))
            {
                name = "Africa/Asmera";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ET"))
            {
                name = "Africa/Addis_Ababa";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("KE"))
            {
                name = "Africa/Nairobi";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("KM"))
            {
                name = "Indian/Comoro";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("MG"))
            {
                name = "Indian/Antananarivo";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SD"))
            {
                name = "Africa/Khartoum";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SO"))
            {
                name = "Africa/Mogadishu";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("SS"))
            {
                name = "Africa/Juba";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("TZ"))
            {
                name = "Africa/Dar_es_Salaam";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("UG"))
            {
                name = "Africa/Kampala";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("YT"))
            {
                name = "Indian/Mayotte";
            }
            else if (id.Equals("E. Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-3";
            }
            else if (id.Equals("E. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Brisbane";
            }
            else if (id.Equals("E. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Brisbane Australia/Lindeman";
            }
            else if (id.Equals("E. Europe Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. Europe Standard Time") && str2.Equals("CY"))
            {
                name = "Asia/Nicosia";
            }
            else if (id.Equals("E. South America Standard Time") && str2.Equals("001"))
            {
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("E. South America Standard Time") && str2.Equals("BR"))
            {
                name = "America/Sao_Paulo";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/New_York";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("BS"))
            {
                name = "America/Nassau";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("CA"))
            {
                name = "America/Toronto America/Iqaluit America/Montreal America/Nipigon America/Pangnirtung America/Thunder_Bay";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("TC"))
            {
                name = "America/Grand_Turk";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("US"))
            {
                name = "America/New_York America/Detroit America/Indiana/Petersburg America/Indiana/Vincennes America/Indiana/Winamac America/Kentucky/Monticello America/Louisville";
            }
            else if (id.Equals("Eastern Standard Time") && str2.Equals("ZZ"))
            {
                name = "EST5EDT";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("EG"))
            {
                name = "Africa/Cairo";
            }
            else if (id.Equals("Egypt Standard Time") && str2.Equals("PS"))
            {
                name = "Asia/Gaza Asia/Hebron";
            }
            else if ((id.Equals("Ekaterinburg Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 4") && str2.Equals("RU")))
            {
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("Ekaterinburg Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Yekaterinburg";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Kiev";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("AX"))
            {
                name = "Europe/Mariehamn";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("BG"))
            {
                name = "Europe/Sofia";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("EE"))
            {
                name = "Europe/Tallinn";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("FI"))
            {
                name = "Europe/Helsinki";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("LT"))
            {
                name = "Europe/Vilnius";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("LV"))
            {
                name = "Europe/Riga";
            }
            else if (id.Equals("FLE Standard Time") && str2.Equals("UA"))
            {
                name = "Europe/Kiev Europe/Simferopol Europe/Uzhgorod Europe/Zaporozhye";
            }
            else if (id.Equals("Fiji Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Fiji";
            }
            else if (id.Equals("Fiji Standard Time") && str2.Equals("FJ"))
            {
                name = "Pacific/Fiji";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("001"))
            {
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("ES"))
            {
                name = "Atlantic/Canary";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("FO"))
            {
                name = "Atlantic/Faeroe";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("GB"))
            {
                name = "Europe/London";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("GG"))
            {
                name = "Europe/Guernsey";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("IE"))
            {
                name = "Europe/Dublin";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("IM"))
            {
                name = "Europe/Isle_of_Man";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("JE"))
            {
                name = "Europe/Jersey";
            }
            else if (id.Equals("GMT Standard Time") && str2.Equals("PT"))
            {
                name = "Europe/Lisbon Atlantic/Madeira";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Bucharest";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("GR"))
            {
                name = "Europe/Athens";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("MD"))
            {
                name = "Europe/Chisinau";
            }
            else if (id.Equals("GTB Standard Time") && str2.Equals("RO"))
            {
                name = "Europe/Bucharest";
            }
            else if (id.Equals("Georgian Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Georgian Standard Time") && str2.Equals("GE"))
            {
                name = "Asia/Tbilisi";
            }
            else if (id.Equals("Greenland Standard Time") && str2.Equals("001"))
            {
                name = "America/Godthab";
            }
            else if (id.Equals("Greenland Standard Time") && str2.Equals("GL"))
            {
                name = "America/Godthab";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("001"))
            {
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("BF"))
            {
                name = "Africa/Ouagadougou";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("CI"))
            {
                name = "Africa/Abidjan";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("EH"))
            {
                name = "Africa/El_Aaiun";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GH"))
            {
                name = "Africa/Accra";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GM"))
            {
                name = "Africa/Banjul";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GN"))
            {
                name = "Africa/Conakry";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("GW"))
            {
                name = "Africa/Bissau";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("IS"))
            {
                name = "Atlantic/Reykjavik";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("LR"))
            {
                name = "Africa/Monrovia";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("ML"))
            {
                name = "Africa/Bamako";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("MR"))
            {
                name = "Africa/Nouakchott";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SH"))
            {
                name = "Atlantic/St_Helena";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SL"))
            {
                name = "Africa/Freetown";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("SN"))
            {
                name = "Africa/Dakar";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("ST"))
            {
                name = "Africa/Sao_Tome";
            }
            else if (id.Equals("Greenwich Standard Time") && str2.Equals("TG"))
            {
                name = "Africa/Lome";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("CK"))
            {
                name = "Pacific/Rarotonga";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("PF"))
            {
                name = "Pacific/Tahiti";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("TK"))
            {
                name = "Pacific/Fakaofo";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("UM"))
            {
                name = "Pacific/Johnston";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("US"))
            {
                name = "Pacific/Honolulu";
            }
            else if (id.Equals("Hawaiian Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+10";
            }
            else if (id.Equals("India Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Calcutta";
            }
            else if (id.Equals("India Standard Time") && str2.Equals("IN"))
            {
                name = "Asia/Calcutta";
            }
            else if (id.Equals("Iran Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tehran";
            }
            else if (id.Equals("Iran Standard Time") && str2.Equals("IR"))
            {
                name = "Asia/Tehran";
            }
            else if (id.Equals("Israel Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Israel Standard Time") && str2.Equals("IL"))
            {
                name = "Asia/Jerusalem";
            }
            else if (id.Equals("Jordan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Amman";
            }
            else if (id.Equals("Jordan Standard Time") && str2.Equals("JO"))
            {
                name = "Asia/Amman";
            }
            else if ((id.Equals("Kaliningrad Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 1") && str2.Equals("RU")))
            {
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Kaliningrad Standard Time") && str2.Equals("BY"))
            {
                name = "Europe/Minsk";
            }
            else if (id.Equals("Kaliningrad Standard Time") && str2.Equals("RU"))
            {
                name = "Europe/Kaliningrad";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Seoul";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("KP"))
            {
                name = "Asia/Pyongyang";
            }
            else if (id.Equals("Korea Standard Time") && str2.Equals("KR"))
            {
                name = "Asia/Seoul";
            }
            else if (id.Equals("Magadan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Magadan";
            }
            else if (id.Equals("Magadan Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Magadan Asia/Anadyr Asia/Kamchatka";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("001"))
            {
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("MU"))
            {
                name = "Indian/Mauritius";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("RE"))
            {
                name = "Indian/Reunion";
            }
            else if (id.Equals("Mauritius Standard Time") && str2.Equals("SC"))
            {
                name = "Indian/Mahe";
            }
            else if (id.Equals("Middle East Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Beirut";
            }
            else if (id.Equals("Middle East Standard Time") && str2.Equals("LB"))
            {
                name = "Asia/Beirut";
            }
            else if (id.Equals("Montevideo Standard Time") && str2.Equals("001"))
            {
                name = "America/Montevideo";
            }
            else if (id.Equals("Montevideo Standard Time") && str2.Equals("UY"))
            {
                name = "America/Montevideo";
            }
            else if (id.Equals("Morocco Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Morocco Standard Time") && str2.Equals("MA"))
            {
                name = "Africa/Casablanca";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("001"))
            {
                name = "America/Denver";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("CA"))
            {
                name = "America/Edmonton America/Cambridge_Bay America/Inuvik America/Yellowknife";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("MX"))
            {
                name = "America/Ojinaga";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("US"))
            {
                name = "America/Denver America/Boise America/Shiprock";
            }
            else if (id.Equals("Mountain Standard Time") && str2.Equals("ZZ"))
            {
                name = "MST7MDT";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Chihuahua";
            }
            else if (id.Equals("Mountain Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Chihuahua America/Mazatlan";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Rangoon";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("CC"))
            {
                name = "Indian/Cocos";
            }
            else if (id.Equals("Myanmar Standard Time") && str2.Equals("MM"))
            {
                name = "Asia/Rangoon";
            }
            else if ((id.Equals("N. Central Asia Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 5") && str2.Equals("RU")))
            {
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("N. Central Asia Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Novosibirsk";
            }
            else if (id.Equals("Namibia Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Namibia Standard Time") && str2.Equals("NA"))
            {
                name = "Africa/Windhoek";
            }
            else if (id.Equals("Nepal Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Katmandu";
            }
            else if (id.Equals("Nepal Standard Time") && str2.Equals("NP"))
            {
                name = "Asia/Katmandu";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Auckland";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/South_Pole Antarctica/McMurdo";
            }
            else if (id.Equals("New Zealand Standard Time") && str2.Equals("NZ"))
            {
                name = "Pacific/Auckland";
            }
            else if (id.Equals("Newfoundland Standard Time") && str2.Equals("001"))
            {
                name = "America/St_Johns";
            }
            else if (id.Equals("Newfoundland Standard Time") && str2.Equals("CA"))
            {
                name = "America/St_Johns";
            }
            else if (id.Equals("North Asia East Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia East Standard Time") && str2.Equals("RU")) || (id.Equals("Russian Time Zone 7") && str2.Equals("RU")))
            {
                name = "Asia/Irkutsk";
            }
            else if ((id.Equals("North Asia Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 6") && str2.Equals("RU")))
            {
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("North Asia Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Krasnoyarsk";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("001"))
            {
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Palmer";
            }
            else if (id.Equals("Pacific SA Standard Time") && str2.Equals("CL"))
            {
                name = "America/Santiago";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("001"))
            {
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("CA"))
            {
                name = "America/Vancouver America/Dawson America/Whitehorse";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("MX"))
            {
                name = "America/Tijuana";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("US"))
            {
                name = "America/Los_Angeles";
            }
            else if (id.Equals("Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "PST8PDT";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && str2.Equals("001"))
            {
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pacific Standard Time (Mexico)") && str2.Equals("MX"))
            {
                name = "America/Santa_Isabel";
            }
            else if (id.Equals("Pakistan Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Karachi";
            }
            else if (id.Equals("Pakistan Standard Time") && str2.Equals("PK"))
            {
                name = "Asia/Karachi";
            }
            else if (id.Equals("Paraguay Standard Time") && str2.Equals("001"))
            {
                name = "America/Asuncion";
            }
            else if (id.Equals("Paraguay Standard Time") && str2.Equals("PY"))
            {
                name = "America/Asuncion";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Paris";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("BE"))
            {
                name = "Europe/Brussels";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("DK"))
            {
                name = "Europe/Copenhagen";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("ES"))
            {
                name = "Europe/Madrid Africa/Ceuta";
            }
            else if (id.Equals("Romance Standard Time") && str2.Equals("FR"))
            {
                name = "Europe/Paris";
            }
            else if ((id.Equals("Russian Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 2") && str2.Equals("RU")))
            {
                name = "Europe/Moscow";
            }
            else if (id.Equals("Russian Standard Time") && str2.Equals("RU"))
            {
                name = "Europe/Moscow";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Rothera";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("BR"))
            {
                name = "America/Fortaleza America/Araguaina America/Belem America/Maceio America/Recife America/Santarem";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("GF"))
            {
                name = "America/Cayenne";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("SR"))
            {
                name = "America/Paramaribo";
            }
            else if (id.Equals("SA Eastern Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+3";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("001"))
            {
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("CA"))
            {
                name = "America/Coral_Harbour";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("CO"))
            {
                name = "America/Bogota";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("EC"))
            {
                name = "America/Guayaquil";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("HT"))
            {
                name = "America/Port-au-Prince";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("JM"))
            {
                name = "America/Jamaica";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("KY"))
            {
                name = "America/Cayman";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("PA"))
            {
                name = "America/Panama";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("PE"))
            {
                name = "America/Lima";
            }
            else if (id.Equals("SA Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+5";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("001"))
            {
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AG"))
            {
                name = "America/Antigua";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AI"))
            {
                name = "America/Anguilla";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("AW"))
            {
                name = "America/Aruba";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BB"))
            {
                name = "America/Barbados";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BL"))
            {
                name = "America/St_Barthelemy";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BO"))
            {
                name = "America/La_Paz";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("BR"))
            {
                name = "America/Manaus America/Boa_Vista America/Eirunepe America/Porto_Velho America/Rio_Branco";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("CA"))
            {
                name = "America/Blanc-Sablon";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("CW"))
            {
                name = "America/Curacao";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("DM"))
            {
                name = "America/Dominica";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("DO"))
            {
                name = "America/Santo_Domingo";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GD"))
            {
                name = "America/Grenada";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GP"))
            {
                name = "America/Guadeloupe";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("GY"))
            {
                name = "America/Guyana";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("KN"))
            {
                name = "America/St_Kitts";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("LC"))
            {
                name = "America/St_Lucia";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MF"))
            {
                name = "America/Marigot";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MQ"))
            {
                name = "America/Martinique";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("MS"))
            {
                name = "America/Montserrat";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("PR"))
            {
                name = "America/Puerto_Rico";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("TT"))
            {
                name = "America/Port_of_Spain";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VC"))
            {
                name = "America/St_Vincent";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VG"))
            {
                name = "America/Tortola";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("VI"))
            {
                name = "America/St_Thomas";
            }
            else if (id.Equals("SA Western Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+4";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Davis";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("CX"))
            {
                name = "Indian/Christmas";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Jakarta";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("KH"))
            {
                name = "Asia/Phnom_Penh";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("LA"))
            {
                name = "Asia/Vientiane";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("MN"))
            {
                name = "Asia/Hovd";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("TH"))
            {
                name = "Asia/Bangkok";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("VN"))
            {
                name = "Asia/Saigon";
            }
            else if (id.Equals("SE Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-7";
            }
            else if (id.Equals("Samoa Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Apia";
            }
            else if (id.Equals("Samoa Standard Time") && str2.Equals("WS"))
            {
                name = "Pacific/Apia";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("BN"))
            {
                name = "Asia/Brunei";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Makassar";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("MY"))
            {
                name = "Asia/Kuala_Lumpur Asia/Kuching";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("PH"))
            {
                name = "Asia/Manila";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("SG"))
            {
                name = "Asia/Singapore";
            }
            else if (id.Equals("Singapore Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-8";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("BI"))
            {
                name = "Africa/Bujumbura";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("BW"))
            {
                name = "Africa/Gaborone";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("CD"))
            {
                name = "Africa/Lubumbashi";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("LS"))
            {
                name = "Africa/Maseru";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("LY"))
            {
                name = "Africa/Tripoli";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("MW"))
            {
                name = "Africa/Blantyre";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("MZ"))
            {
                name = "Africa/Maputo";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("RW"))
            {
                name = "Africa/Kigali";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("SZ"))
            {
                name = "Africa/Mbabane";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZA"))
            {
                name = "Africa/Johannesburg";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZM"))
            {
                name = "Africa/Lusaka";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZW"))
            {
                name = "Africa/Harare";
            }
            else if (id.Equals("South Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-2";
            }
            else if (id.Equals("Sri Lanka Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Colombo";
            }
            else if (id.Equals("Sri Lanka Standard Time") && str2.Equals("LK"))
            {
                name = "Asia/Colombo";
            }
            else if (id.Equals("Syria Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Damascus";
            }
            else if (id.Equals("Syria Standard Time") && str2.Equals("SY"))
            {
                name = "Asia/Damascus";
            }
            else if (id.Equals("Taipei Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Taipei";
            }
            else if (id.Equals("Taipei Standard Time") && str2.Equals("TW"))
            {
                name = "Asia/Taipei";
            }
            else if (id.Equals("Tasmania Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Hobart";
            }
            else if (id.Equals("Tasmania Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Hobart Australia/Currie";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("ID"))
            {
                name = "Asia/Jayapura";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("JP"))
            {
                name = "Asia/Tokyo";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("PW"))
            {
                name = "Pacific/Palau";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("TL"))
            {
                name = "Asia/Dili";
            }
            else if (id.Equals("Tokyo Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-9";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("KI"))
            {
                name = "Pacific/Enderbury";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("TO"))
            {
                name = "Pacific/Tongatapu";
            }
            else if (id.Equals("Tonga Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-13";
            }
            else if (id.Equals("Turkey Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Istanbul";
            }
            else if (id.Equals("Turkey Standard Time") && str2.Equals("TR"))
            {
                name = "Europe/Istanbul";
            }
            else if (id.Equals("US Eastern Standard Time") && str2.Equals("001"))
            {
                name = "America/Indianapolis";
            }
            else if (id.Equals("US Eastern Standard Time") && str2.Equals("US"))
            {
                name = "America/Indianapolis America/Indiana/Marengo America/Indiana/Vevay";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("001"))
            {
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("CA"))
            {
                name = "America/Dawson_Creek";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("MX"))
            {
                name = "America/Hermosillo";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("US"))
            {
                name = "America/Phoenix";
            }
            else if (id.Equals("US Mountain Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+7";
            }
            else if (id.Equals("UTC") && str2.Equals("001"))
            {
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC") && str2.Equals("GL"))
            {
                name = "America/Danmarkshavn";
            }
            else if (id.Equals("UTC") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT";
            }
            else if (id.Equals("UTC+12") && str2.Equals("001"))
            {
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC+12") && str2.Equals("KI"))
            {
                name = "Pacific/Tarawa";
            }
            else if (id.Equals("UTC+12") && str2.Equals("MH"))
            {
                name = "Pacific/Majuro Pacific/Kwajalein";
            }
            else if (id.Equals("UTC+12") && str2.Equals("NR"))
            {
                name = "Pacific/Nauru";
            }
            else if (id.Equals("UTC+12") && str2.Equals("TV"))
            {
                name = "Pacific/Funafuti";
            }
            else if (id.Equals("UTC+12") && str2.Equals("UM"))
            {
                name = "Pacific/Wake";
            }
            else if (id.Equals("UTC+12") && str2.Equals("WF"))
            {
                name = "Pacific/Wallis";
            }
            else if (id.Equals("UTC+12") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-12";
            }
            else if (id.Equals("UTC-02") && str2.Equals("001"))
            {
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-02") && str2.Equals("BR"))
            {
                name = "America/Noronha";
            }
            else if (id.Equals("UTC-02") && str2.Equals("GS"))
            {
                name = "Atlantic/South_Georgia";
            }
            else if (id.Equals("UTC-02") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+2";
            }
            else if (id.Equals("UTC-11") && str2.Equals("001"))
            {
                name = "Etc/GMT+11";
            }
            else if (id.Equals("UTC-11") && str2.Equals("AS"))
            {
                name = "Pacific/Pago_Pago";
            }
            else if (id.Equals("UTC-11") && str2.Equals("NU"))
            {
                name = "Pacific/Niue";
            }
            else if (id.Equals("UTC-11") && str2.Equals("UM"))
            {
                name = "Pacific/Midway";
            }
            else if (id.Equals("UTC-11") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT+11";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Ulaanbaatar";
            }
            else if (id.Equals("Ulaanbaatar Standard Time") && str2.Equals("MN"))
            {
                name = "Asia/Ulaanbaatar Asia/Choibalsan";
            }
            else if (id.Equals("Venezuela Standard Time") && str2.Equals("001"))
            {
                name = "America/Caracas";
            }
            else if (id.Equals("Venezuela Standard Time") && str2.Equals("VE"))
            {
                name = "America/Caracas";
            }
            else if (id.Equals("Vladivostok Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Vladivostok";
            }
            else if (id.Equals("Vladivostok Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Vladivostok Asia/Sakhalin";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("001"))
            {
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Casey";
            }
            else if (id.Equals("W. Australia Standard Time") && str2.Equals("AU"))
            {
                name = "Australia/Perth";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("001"))
            {
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("AO"))
            {
                name = "Africa/Luanda";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("BJ"))
            {
                name = "Africa/Porto-Novo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CD"))
            {
                name = "Africa/Kinshasa";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CF"))
            {
                name = "Africa/Bangui";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CG"))
            {
                name = "Africa/Brazzaville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("CM"))
            {
                name = "Africa/Douala";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("DZ"))
            {
                name = "Africa/Algiers";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("GA"))
            {
                name = "Africa/Libreville";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("GQ"))
            {
                name = "Africa/Malabo";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("NE"))
            {
                name = "Africa/Niamey";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("NG"))
            {
                name = "Africa/Lagos";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("TD"))
            {
                name = "Africa/Ndjamena";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("TN"))
            {
                name = "Africa/Tunis";
            }
            else if (id.Equals("W. Central Africa Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-1";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("001"))
            {
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("AD"))
            {
                name = "Europe/Andorra";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("AT"))
            {
                name = "Europe/Vienna";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("CH"))
            {
                name = "Europe/Zurich";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("DE"))
            {
                name = "Europe/Berlin";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("GI"))
            {
                name = "Europe/Gibraltar";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("IT"))
            {
                name = "Europe/Rome";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("LI"))
            {
                name = "Europe/Vaduz";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("LU"))
            {
                name = "Europe/Luxembourg";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("MC"))
            {
                name = "Europe/Monaco";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("MT"))
            {
                name = "Europe/Malta";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("NL"))
            {
                name = "Europe/Amsterdam";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("NO"))
            {
                name = "Europe/Oslo";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SE"))
            {
                name = "Europe/Stockholm";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SJ"))
            {
                name = "Arctic/Longyearbyen";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("SM"))
            {
                name = "Europe/San_Marino";
            }
            else if (id.Equals("W. Europe Standard Time") && str2.Equals("VA"))
            {
                name = "Europe/Vatican";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("001"))
            {
                name = "Asia/Tashkent";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/Mawson";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("KZ"))
            {
                name = "Asia/Oral Asia/Aqtau Asia/Aqtobe";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("MV"))
            {
                name = "Indian/Maldives";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TF"))
            {
                name = "Indian/Kerguelen";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TJ"))
            {
                name = "Asia/Dushanbe";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("TM"))
            {
                name = "Asia/Ashgabat";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("UZ"))
            {
                name = "Asia/Tashkent Asia/Samarkand";
            }
            else if (id.Equals("West Asia Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-5";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("001"))
            {
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("AQ"))
            {
                name = "Antarctica/DumontDUrville";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("FM"))
            {
                name = "Pacific/Truk";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("GU"))
            {
                name = "Pacific/Guam";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("MP"))
            {
                name = "Pacific/Saipan";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("PG"))
            {
                name = "Pacific/Port_Moresby";
            }
            else if (id.Equals("West Pacific Standard Time") && str2.Equals("ZZ"))
            {
                name = "Etc/GMT-10";
            }
            else if ((id.Equals("Yakutsk Standard Time") && str2.Equals("001")) || (id.Equals("Russian Time Zone 8") && str2.Equals("RU")))
            {
                name = "Asia/Yakutsk";
            }
            else if (id.Equals("Yakutsk Standard Time") && str2.Equals("RU"))
            {
                name = "Asia/Yakutsk";
            }
            else
            {
                name = null;
            }
            return name;
        }
    

	
	public static string convertStandardTimeZoneID(string name)
	{
		return convertWindowTimeZonetoTimeZoneID(name);
	}

        public static Hashtable zoneTabs = new Hashtable();

        public static ZoneInfoInternal TZ_ID_AFRICA_ABIDJAN = new ZoneInfoInternal(0,"Africa/Abidjan");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_ACCRA = new ZoneInfoInternal(1, "Africa/Accra");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_ADDIS_ABABA = new ZoneInfoInternal(2, "Africa/Addis_Ababa");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_ALGIERS = new ZoneInfoInternal(3, "Africa/Algiers");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_ASMARA = new ZoneInfoInternal(4, "Africa/Asmara");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_ASMERA = new ZoneInfoInternal(5, "Africa/Asmera");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BAMAKO = new ZoneInfoInternal(6, "Africa/Bamako");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BANGUI = new ZoneInfoInternal(7, "Africa/Bangui");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BANJUL = new ZoneInfoInternal(8, "Africa/Banjul");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BISSAU = new ZoneInfoInternal(9, "Africa/Bissau");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BLANTYRE = new ZoneInfoInternal(10, "Africa/Blantyre");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BRAZZAVILLE = new ZoneInfoInternal(11, "Africa/Brazzaville");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_BUJUMBURA = new ZoneInfoInternal(12, "Africa/Bujumbura");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_CAIRO = new ZoneInfoInternal(13, "Africa/Cairo");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_CASABLANCA = new ZoneInfoInternal(14, "Africa/Casablanca");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_CEUTA = new ZoneInfoInternal(15, "Africa/Ceuta");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_CONAKRY = new ZoneInfoInternal(16, "Africa/Conakry");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_DAKAR = new ZoneInfoInternal(17, "Africa/Dakar");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_DAR_ES_SALAAM = new ZoneInfoInternal(18, "Africa/Dar_es_Salaam");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_DJIBOUTI = new ZoneInfoInternal(19, "Africa/Djibouti");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_DOUALA = new ZoneInfoInternal(20, "Africa/Douala");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_EL_AAIUN = new ZoneInfoInternal(21, "Africa/El_Aaiun");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_FREETOWN = new ZoneInfoInternal(22, "Africa/Freetown");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_GABORONE = new ZoneInfoInternal(23, "Africa/Gaborone");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_HARARE = new ZoneInfoInternal(24, "Africa/Harare");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_JOHANNESBURG = new ZoneInfoInternal(25, "Africa/Johannesburg");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_JUBA = new ZoneInfoInternal(26, "Africa/Juba");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_KAMPALA = new ZoneInfoInternal(27, "Africa/Kampala");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_KHARTOUM = new ZoneInfoInternal(28, "Africa/Khartoum");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_KIGALI = new ZoneInfoInternal(29, "Africa/Kigali");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_KINSHASA = new ZoneInfoInternal(30, "Africa/Kinshasa");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LAGOS = new ZoneInfoInternal(31, "Africa/Lagos");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LIBREVILLE = new ZoneInfoInternal(32, "Africa/Libreville");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LOME = new ZoneInfoInternal(33, "Africa/Lome");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LUANDA = new ZoneInfoInternal(34, "Africa/Luanda");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LUBUMBASHI = new ZoneInfoInternal(35, "Africa/Lubumbashi");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_LUSAKA = new ZoneInfoInternal(36, "Africa/Lusaka");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MALABO = new ZoneInfoInternal(37, "Africa/Malabo");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MAPUTO = new ZoneInfoInternal(38, "Africa/Maputo");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MASERU = new ZoneInfoInternal(39, "Africa/Maseru");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MBABANE = new ZoneInfoInternal(40, "Africa/Mbabane");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MOGADISHU = new ZoneInfoInternal(41, "Africa/Mogadishu");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_MONROVIA = new ZoneInfoInternal(42, "Africa/Monrovia");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_NAIROBI = new ZoneInfoInternal(43, "Africa/Nairobi");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_NDJAMENA = new ZoneInfoInternal(44, "Africa/Ndjamena");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_NIAMEY = new ZoneInfoInternal(45, "Africa/Niamey");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_NOUAKCHOTT = new ZoneInfoInternal(46, "Africa/Nouakchott");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_OUAGADOUGOU = new ZoneInfoInternal(47, "Africa/Ouagadougou");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_PORTO_NOVO = new ZoneInfoInternal(48, "Africa/Porto-Novo");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_SAO_TOME = new ZoneInfoInternal(49, "Africa/Sao_Tome");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_TIMBUKTU = new ZoneInfoInternal(50, "Africa/Timbuktu");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_TRIPOLI = new ZoneInfoInternal(51, "Africa/Tripoli");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_TUNIS = new ZoneInfoInternal(52, "Africa/Tunis");
        public static readonly ZoneInfoInternal TZ_ID_AFRICA_WINDHOEK = new ZoneInfoInternal(53, "Africa/Windhoek");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ADAK = new ZoneInfoInternal(54, "America/Adak");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ANCHORAGE = new ZoneInfoInternal(55, "America/Anchorage");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ANGUILLA = new ZoneInfoInternal(56, "America/Anguilla");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ANTIGUA = new ZoneInfoInternal(57, "America/Antigua");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARAGUAINA = new ZoneInfoInternal(58, "America/Araguaina");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_BUENOS_AIRES = new ZoneInfoInternal(59, "America/Argentina/Buenos_Aires");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_CATAMARCA = new ZoneInfoInternal(60, "America/Argentina/Catamarca");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_COMODRIVADAVIA = new ZoneInfoInternal(61, "America/Argentina/ComodRivadavia");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_CORDOBA = new ZoneInfoInternal(62, "America/Argentina/Cordoba");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_JUJUY = new ZoneInfoInternal(63, "America/Argentina/Jujuy");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_LA_RIOJA = new ZoneInfoInternal(64, "America/Argentina/La_Rioja");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_MENDOZA = new ZoneInfoInternal(65, "America/Argentina/Mendoza");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_RIO_GALLEGOS = new ZoneInfoInternal(66, "America/Argentina/Rio_Gallegos");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_SALTA = new ZoneInfoInternal(67, "America/Argentina/Salta");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_SAN_JUAN = new ZoneInfoInternal(68, "America/Argentina/San_Juan");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_SAN_LUIS = new ZoneInfoInternal(69, "America/Argentina/San_Luis");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_TUCUMAN = new ZoneInfoInternal(70, "America/Argentina/Tucuman");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARGENTINA_USHUAIA = new ZoneInfoInternal(71, "America/Argentina/Ushuaia");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ARUBA = new ZoneInfoInternal(72, "America/Aruba");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ASUNCION = new ZoneInfoInternal(73, "America/Asuncion");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ATIKOKAN = new ZoneInfoInternal(74, "America/Atikokan");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ATKA = new ZoneInfoInternal(75, "America/Atka");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BAHIA = new ZoneInfoInternal(76, "America/Bahia");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BAHIA_BANDERAS = new ZoneInfoInternal(77, "America/Bahia_Banderas");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BARBADOS = new ZoneInfoInternal(78, "America/Barbados");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BELEM = new ZoneInfoInternal(79, "America/Belem");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BELIZE = new ZoneInfoInternal(80, "America/Belize");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BLANC_SABLON = new ZoneInfoInternal(81, "America/Blanc-Sablon");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BOA_VISTA = new ZoneInfoInternal(82, "America/Boa_Vista");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BOGOTA = new ZoneInfoInternal(83, "America/Bogota");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BOISE = new ZoneInfoInternal(84, "America/Boise");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_BUENOS_AIRES = new ZoneInfoInternal(85, "America/Buenos_Aires");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CAMBRIDGE_BAY = new ZoneInfoInternal(86, "America/Cambridge_Bay");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CAMPO_GRANDE = new ZoneInfoInternal(87, "America/Campo_Grande");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CANCUN = new ZoneInfoInternal(88, "America/Cancun");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CARACAS = new ZoneInfoInternal(89, "America/Caracas");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CATAMARCA = new ZoneInfoInternal(90, "America/Catamarca");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CAYENNE = new ZoneInfoInternal(91, "America/Cayenne");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CAYMAN = new ZoneInfoInternal(92, "America/Cayman");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CHICAGO = new ZoneInfoInternal(93, "America/Chicago");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CHIHUAHUA = new ZoneInfoInternal(94, "America/Chihuahua");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CORAL_HARBOUR = new ZoneInfoInternal(95, "America/Coral_Harbour");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CORDOBA = new ZoneInfoInternal(96, "America/Cordoba");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_COSTA_RICA = new ZoneInfoInternal(97, "America/Costa_Rica");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CUIABA = new ZoneInfoInternal(98, "America/Cuiaba");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_CURACAO = new ZoneInfoInternal(99, "America/Curacao");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DANMARKSHAVN = new ZoneInfoInternal(100, "America/Danmarkshavn");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DAWSON = new ZoneInfoInternal(101, "America/Dawson");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DAWSON_CREEK = new ZoneInfoInternal(102, "America/Dawson_Creek");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DENVER = new ZoneInfoInternal(103, "America/Denver");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DETROIT = new ZoneInfoInternal(104, "America/Detroit");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_DOMINICA = new ZoneInfoInternal(105, "America/Dominica");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_EDMONTON = new ZoneInfoInternal(106, "America/Edmonton");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_EIRUNEPE = new ZoneInfoInternal(107, "America/Eirunepe");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_EL_SALVADOR = new ZoneInfoInternal(108, "America/El_Salvador");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ENSENADA = new ZoneInfoInternal(109, "America/Ensenada");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_FORT_WAYNE = new ZoneInfoInternal(110, "America/Fort_Wayne");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_FORTALEZA = new ZoneInfoInternal(111, "America/Fortaleza");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GLACE_BAY = new ZoneInfoInternal(112, "America/Glace_Bay");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GODTHAB = new ZoneInfoInternal(113, "America/Godthab");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GOOSE_BAY = new ZoneInfoInternal(114, "America/Goose_Bay");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GRAND_TURK = new ZoneInfoInternal(115, "America/Grand_Turk");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GRENADA = new ZoneInfoInternal(116, "America/Grenada");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GUADELOUPE = new ZoneInfoInternal(117, "America/Guadeloupe");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GUATEMALA = new ZoneInfoInternal(118, "America/Guatemala");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GUAYAQUIL = new ZoneInfoInternal(119, "America/Guayaquil");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_GUYANA = new ZoneInfoInternal(120, "America/Guyana");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_HALIFAX = new ZoneInfoInternal(121, "America/Halifax");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_HAVANA = new ZoneInfoInternal(122, "America/Havana");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_HERMOSILLO = new ZoneInfoInternal(123, "America/Hermosillo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_INDIANAPOLIS = new ZoneInfoInternal(124, "America/Indiana/Indianapolis");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_KNOX = new ZoneInfoInternal(125, "America/Indiana/Knox");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_MARENGO = new ZoneInfoInternal(126, "America/Indiana/Marengo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_PETERSBURG = new ZoneInfoInternal(127, "America/Indiana/Petersburg");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_TELL_CITY = new ZoneInfoInternal(128, "America/Indiana/Tell_City");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_VEVAY = new ZoneInfoInternal(129, "America/Indiana/Vevay");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_VINCENNES = new ZoneInfoInternal(130, "America/Indiana/Vincennes");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANA_WINAMAC = new ZoneInfoInternal(131, "America/Indiana/Winamac");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INDIANAPOLIS = new ZoneInfoInternal(132, "America/Indianapolis");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_INUVIK = new ZoneInfoInternal(133, "America/Inuvik");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_IQALUIT = new ZoneInfoInternal(134, "America/Iqaluit");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_JAMAICA = new ZoneInfoInternal(135, "America/Jamaica");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_JUJUY = new ZoneInfoInternal(136, "America/Jujuy");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_JUNEAU = new ZoneInfoInternal(137, "America/Juneau");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_KENTUCKY_LOUISVILLE = new ZoneInfoInternal(138, "America/Kentucky/Louisville");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_KENTUCKY_MONTICELLO = new ZoneInfoInternal(139, "America/Kentucky/Monticello");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_KNOX_IN = new ZoneInfoInternal(140, "America/Knox_IN");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_KRALENDIJK = new ZoneInfoInternal(141, "America/Kralendijk");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_LA_PAZ = new ZoneInfoInternal(142, "America/La_Paz");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_LIMA = new ZoneInfoInternal(143, "America/Lima");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_LOS_ANGELES = new ZoneInfoInternal(144, "America/Los_Angeles");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_LOUISVILLE = new ZoneInfoInternal(145, "America/Louisville");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_LOWER_PRINCES = new ZoneInfoInternal(146, "America/Lower_Princes");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MACEIO = new ZoneInfoInternal(147, "America/Maceio");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MANAGUA = new ZoneInfoInternal(148, "America/Managua");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MANAUS = new ZoneInfoInternal(149, "America/Manaus");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MARIGOT = new ZoneInfoInternal(150, "America/Marigot");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MARTINIQUE = new ZoneInfoInternal(151, "America/Martinique");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MATAMOROS = new ZoneInfoInternal(152, "America/Matamoros");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MAZATLAN = new ZoneInfoInternal(153, "America/Mazatlan");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MENDOZA = new ZoneInfoInternal(154, "America/Mendoza");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MENOMINEE = new ZoneInfoInternal(155, "America/Menominee");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MERIDA = new ZoneInfoInternal(156, "America/Merida");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_METLAKATLA = new ZoneInfoInternal(157, "America/Metlakatla");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MEXICO_CITY = new ZoneInfoInternal(158, "America/Mexico_City");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MIQUELON = new ZoneInfoInternal(159, "America/Miquelon");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MONCTON = new ZoneInfoInternal(160, "America/Moncton");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MONTERREY = new ZoneInfoInternal(161, "America/Monterrey");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MONTEVIDEO = new ZoneInfoInternal(162, "America/Montevideo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MONTREAL = new ZoneInfoInternal(163, "America/Montreal");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_MONTSERRAT = new ZoneInfoInternal(164, "America/Montserrat");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NASSAU = new ZoneInfoInternal(165, "America/Nassau");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NEW_YORK = new ZoneInfoInternal(166, "America/New_York");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NIPIGON = new ZoneInfoInternal(167, "America/Nipigon");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NOME = new ZoneInfoInternal(168, "America/Nome");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NORONHA = new ZoneInfoInternal(169, "America/Noronha");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NORTH_DAKOTA_BEULAH = new ZoneInfoInternal(170, "America/North_Dakota/Beulah");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NORTH_DAKOTA_CENTER = new ZoneInfoInternal(171, "America/North_Dakota/Center");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_NORTH_DAKOTA_NEW_SALEM = new ZoneInfoInternal(172, "America/North_Dakota/New_Salem");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_OJINAGA = new ZoneInfoInternal(173, "America/Ojinaga");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PANAMA = new ZoneInfoInternal(174, "America/Panama");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PANGNIRTUNG = new ZoneInfoInternal(175, "America/Pangnirtung");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PARAMARIBO = new ZoneInfoInternal(176, "America/Paramaribo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PHOENIX = new ZoneInfoInternal(177, "America/Phoenix");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PORT_AU_PRINCE = new ZoneInfoInternal(178, "America/Port-au-Prince");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PORT_OF_SPAIN = new ZoneInfoInternal(179, "America/Port_of_Spain");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PORTO_ACRE = new ZoneInfoInternal(180, "America/Porto_Acre");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PORTO_VELHO = new ZoneInfoInternal(181, "America/Porto_Velho");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_PUERTO_RICO = new ZoneInfoInternal(182, "America/Puerto_Rico");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_RAINY_RIVER = new ZoneInfoInternal(183, "America/Rainy_River");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_RANKIN_INLET = new ZoneInfoInternal(184, "America/Rankin_Inlet");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_RECIFE = new ZoneInfoInternal(185, "America/Recife");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_REGINA = new ZoneInfoInternal(186, "America/Regina");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_RESOLUTE = new ZoneInfoInternal(187, "America/Resolute");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_RIO_BRANCO = new ZoneInfoInternal(188, "America/Rio_Branco");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ROSARIO = new ZoneInfoInternal(189, "America/Rosario");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SANTA_ISABEL = new ZoneInfoInternal(190, "America/Santa_Isabel");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SANTAREM = new ZoneInfoInternal(191, "America/Santarem");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SANTIAGO = new ZoneInfoInternal(192, "America/Santiago");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SANTO_DOMINGO = new ZoneInfoInternal(193, "America/Santo_Domingo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SAO_PAULO = new ZoneInfoInternal(194, "America/Sao_Paulo");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SCORESBYSUND = new ZoneInfoInternal(195, "America/Scoresbysund");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SHIPROCK = new ZoneInfoInternal(196, "America/Shiprock");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SITKA = new ZoneInfoInternal(197, "America/Sitka");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_BARTHELEMY = new ZoneInfoInternal(198, "America/St_Barthelemy");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_JOHNS = new ZoneInfoInternal(199, "America/St_Johns");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_KITTS = new ZoneInfoInternal(200, "America/St_Kitts");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_LUCIA = new ZoneInfoInternal(201, "America/St_Lucia");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_THOMAS = new ZoneInfoInternal(202, "America/St_Thomas");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_ST_VINCENT = new ZoneInfoInternal(203, "America/St_Vincent");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_SWIFT_CURRENT = new ZoneInfoInternal(204, "America/Swift_Current");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_TEGUCIGALPA = new ZoneInfoInternal(205, "America/Tegucigalpa");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_THULE = new ZoneInfoInternal(206, "America/Thule");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_THUNDER_BAY = new ZoneInfoInternal(207, "America/Thunder_Bay");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_TIJUANA = new ZoneInfoInternal(208, "America/Tijuana");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_TORONTO = new ZoneInfoInternal(209, "America/Toronto");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_TORTOLA = new ZoneInfoInternal(210, "America/Tortola");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_VANCOUVER = new ZoneInfoInternal(211, "America/Vancouver");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_VIRGIN = new ZoneInfoInternal(212, "America/Virgin");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_WHITEHORSE = new ZoneInfoInternal(213, "America/Whitehorse");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_WINNIPEG = new ZoneInfoInternal(214, "America/Winnipeg");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_YAKUTAT = new ZoneInfoInternal(215, "America/Yakutat");
        public static readonly ZoneInfoInternal TZ_ID_AMERICA_YELLOWKNIFE = new ZoneInfoInternal(216, "America/Yellowknife");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_CASEY = new ZoneInfoInternal(217, "Antarctica/Casey");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_DAVIS = new ZoneInfoInternal(218, "Antarctica/Davis");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_DUMONTDURVILLE = new ZoneInfoInternal(219, "Antarctica/DumontDUrville");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_MACQUARIE = new ZoneInfoInternal(220, "Antarctica/Macquarie");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_MAWSON = new ZoneInfoInternal(221, "Antarctica/Mawson");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_MCMURDO = new ZoneInfoInternal(222, "Antarctica/McMurdo");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_PALMER = new ZoneInfoInternal(223, "Antarctica/Palmer");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_ROTHERA = new ZoneInfoInternal(224, "Antarctica/Rothera");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_SOUTH_POLE = new ZoneInfoInternal(225, "Antarctica/South_Pole");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_SYOWA = new ZoneInfoInternal(226, "Antarctica/Syowa");
        public static readonly ZoneInfoInternal TZ_ID_ANTARCTICA_VOSTOK = new ZoneInfoInternal(227, "Antarctica/Vostok");
        public static readonly ZoneInfoInternal TZ_ID_ARCTIC_LONGYEARBYEN = new ZoneInfoInternal(228, "Arctic/Longyearbyen");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ADEN = new ZoneInfoInternal(229, "Asia/Aden");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ALMATY = new ZoneInfoInternal(230, "Asia/Almaty");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_AMMAN = new ZoneInfoInternal(231, "Asia/Amman");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ANADYR = new ZoneInfoInternal(232, "Asia/Anadyr");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_AQTAU = new ZoneInfoInternal(233, "Asia/Aqtau");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_AQTOBE = new ZoneInfoInternal(234, "Asia/Aqtobe");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ASHGABAT = new ZoneInfoInternal(235, "Asia/Ashgabat");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ASHKHABAD = new ZoneInfoInternal(236, "Asia/Ashkhabad");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BAGHDAD = new ZoneInfoInternal(237, "Asia/Baghdad");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BAHRAIN = new ZoneInfoInternal(238, "Asia/Bahrain");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BAKU = new ZoneInfoInternal(239, "Asia/Baku");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BANGKOK = new ZoneInfoInternal(240, "Asia/Bangkok");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BEIRUT = new ZoneInfoInternal(241, "Asia/Beirut");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BISHKEK = new ZoneInfoInternal(242, "Asia/Bishkek");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_BRUNEI = new ZoneInfoInternal(243, "Asia/Brunei");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_CALCUTTA = new ZoneInfoInternal(244, "Asia/Calcutta");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_CHOIBALSAN = new ZoneInfoInternal(245, "Asia/Choibalsan");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_CHONGQING = new ZoneInfoInternal(246, "Asia/Chongqing");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_CHUNGKING = new ZoneInfoInternal(247, "Asia/Chungking");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_COLOMBO = new ZoneInfoInternal(248, "Asia/Colombo");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DACCA = new ZoneInfoInternal(249, "Asia/Dacca");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DAMASCUS = new ZoneInfoInternal(250, "Asia/Damascus");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DHAKA = new ZoneInfoInternal(251, "Asia/Dhaka");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DILI = new ZoneInfoInternal(252, "Asia/Dili");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DUBAI = new ZoneInfoInternal(253, "Asia/Dubai");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_DUSHANBE = new ZoneInfoInternal(254, "Asia/Dushanbe");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_GAZA = new ZoneInfoInternal(255, "Asia/Gaza");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_HARBIN = new ZoneInfoInternal(256, "Asia/Harbin");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_HEBRON = new ZoneInfoInternal(257, "Asia/Hebron");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_HO_CHI_MINH = new ZoneInfoInternal(258, "Asia/Ho_Chi_Minh");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_HONG_KONG = new ZoneInfoInternal(259, "Asia/Hong_Kong");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_HOVD = new ZoneInfoInternal(260, "Asia/Hovd");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_IRKUTSK = new ZoneInfoInternal(261, "Asia/Irkutsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ISTANBUL = new ZoneInfoInternal(262, "Asia/Istanbul");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_JAKARTA = new ZoneInfoInternal(263, "Asia/Jakarta");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_JAYAPURA = new ZoneInfoInternal(264, "Asia/Jayapura");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_JERUSALEM = new ZoneInfoInternal(265, "Asia/Jerusalem");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KABUL = new ZoneInfoInternal(266, "Asia/Kabul");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KAMCHATKA = new ZoneInfoInternal(267, "Asia/Kamchatka");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KARACHI = new ZoneInfoInternal(268, "Asia/Karachi");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KASHGAR = new ZoneInfoInternal(269, "Asia/Kashgar");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KATHMANDU = new ZoneInfoInternal(270, "Asia/Kathmandu");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KATMANDU = new ZoneInfoInternal(271, "Asia/Katmandu");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KOLKATA = new ZoneInfoInternal(272, "Asia/Kolkata");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KRASNOYARSK = new ZoneInfoInternal(273, "Asia/Krasnoyarsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KUALA_LUMPUR = new ZoneInfoInternal(274, "Asia/Kuala_Lumpur");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KUCHING = new ZoneInfoInternal(275, "Asia/Kuching");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_KUWAIT = new ZoneInfoInternal(276, "Asia/Kuwait");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MACAO = new ZoneInfoInternal(277, "Asia/Macao");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MACAU = new ZoneInfoInternal(278, "Asia/Macau");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MAGADAN = new ZoneInfoInternal(279, "Asia/Magadan");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MAKASSAR = new ZoneInfoInternal(280, "Asia/Makassar");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MANILA = new ZoneInfoInternal(281, "Asia/Manila");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_MUSCAT = new ZoneInfoInternal(282, "Asia/Muscat");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_NICOSIA = new ZoneInfoInternal(283, "Asia/Nicosia");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_NOVOKUZNETSK = new ZoneInfoInternal(284, "Asia/Novokuznetsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_NOVOSIBIRSK = new ZoneInfoInternal(285, "Asia/Novosibirsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_OMSK = new ZoneInfoInternal(286, "Asia/Omsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ORAL = new ZoneInfoInternal(287, "Asia/Oral");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_PHNOM_PENH = new ZoneInfoInternal(288, "Asia/Phnom_Penh");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_PONTIANAK = new ZoneInfoInternal(289, "Asia/Pontianak");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_PYONGYANG = new ZoneInfoInternal(290, "Asia/Pyongyang");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_QATAR = new ZoneInfoInternal(291, "Asia/Qatar");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_QYZYLORDA = new ZoneInfoInternal(292, "Asia/Qyzylorda");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_RANGOON = new ZoneInfoInternal(293, "Asia/Rangoon");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_RIYADH = new ZoneInfoInternal(294, "Asia/Riyadh");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_RIYADH87 = new ZoneInfoInternal(295, "Asia/Riyadh87");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_RIYADH88 = new ZoneInfoInternal(296, "Asia/Riyadh88");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_RIYADH89 = new ZoneInfoInternal(297, "Asia/Riyadh89");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SAIGON = new ZoneInfoInternal(298, "Asia/Saigon");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SAKHALIN = new ZoneInfoInternal(299, "Asia/Sakhalin");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SAMARKAND = new ZoneInfoInternal(300, "Asia/Samarkand");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SEOUL = new ZoneInfoInternal(301, "Asia/Seoul");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SHANGHAI = new ZoneInfoInternal(302, "Asia/Shanghai");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_SINGAPORE = new ZoneInfoInternal(303, "Asia/Singapore");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TAIPEI = new ZoneInfoInternal(304, "Asia/Taipei");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TASHKENT = new ZoneInfoInternal(305, "Asia/Tashkent");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TBILISI = new ZoneInfoInternal(306, "Asia/Tbilisi");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TEHRAN = new ZoneInfoInternal(307, "Asia/Tehran");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TEL_AVIV = new ZoneInfoInternal(308, "Asia/Tel_Aviv");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_THIMBU = new ZoneInfoInternal(309, "Asia/Thimbu");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_THIMPHU = new ZoneInfoInternal(310, "Asia/Thimphu");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_TOKYO = new ZoneInfoInternal(311, "Asia/Tokyo");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_UJUNG_PANDANG = new ZoneInfoInternal(312, "Asia/Ujung_Pandang");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ULAANBAATAR = new ZoneInfoInternal(313, "Asia/Ulaanbaatar");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_ULAN_BATOR = new ZoneInfoInternal(314, "Asia/Ulan_Bator");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_URUMQI = new ZoneInfoInternal(315, "Asia/Urumqi");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_VIENTIANE = new ZoneInfoInternal(316, "Asia/Vientiane");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_VLADIVOSTOK = new ZoneInfoInternal(317, "Asia/Vladivostok");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_YAKUTSK = new ZoneInfoInternal(318, "Asia/Yakutsk");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_YEKATERINBURG = new ZoneInfoInternal(319, "Asia/Yekaterinburg");
        public static readonly ZoneInfoInternal TZ_ID_ASIA_YEREVAN = new ZoneInfoInternal(320, "Asia/Yerevan");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_AZORES = new ZoneInfoInternal(321, "Atlantic/Azores");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_BERMUDA = new ZoneInfoInternal(322, "Atlantic/Bermuda");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_CANARY = new ZoneInfoInternal(323, "Atlantic/Canary");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_CAPE_VERDE = new ZoneInfoInternal(324, "Atlantic/Cape_Verde");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_FAEROE = new ZoneInfoInternal(325, "Atlantic/Faeroe");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_FAROE = new ZoneInfoInternal(326, "Atlantic/Faroe");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_JAN_MAYEN = new ZoneInfoInternal(327, "Atlantic/Jan_Mayen");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_MADEIRA = new ZoneInfoInternal(328, "Atlantic/Madeira");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_REYKJAVIK = new ZoneInfoInternal(329, "Atlantic/Reykjavik");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_SOUTH_GEORGIA = new ZoneInfoInternal(330, "Atlantic/South_Georgia");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_ST_HELENA = new ZoneInfoInternal(331, "Atlantic/St_Helena");
        public static readonly ZoneInfoInternal TZ_ID_ATLANTIC_STANLEY = new ZoneInfoInternal(332, "Atlantic/Stanley");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_ACT = new ZoneInfoInternal(333, "Australia/ACT");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_ADELAIDE = new ZoneInfoInternal(334, "Australia/Adelaide");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_BRISBANE = new ZoneInfoInternal(335, "Australia/Brisbane");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_BROKEN_HILL = new ZoneInfoInternal(336, "Australia/Broken_Hill");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_CANBERRA = new ZoneInfoInternal(337, "Australia/Canberra");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_CURRIE = new ZoneInfoInternal(338, "Australia/Currie");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_DARWIN = new ZoneInfoInternal(339, "Australia/Darwin");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_EUCLA = new ZoneInfoInternal(340, "Australia/Eucla");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_HOBART = new ZoneInfoInternal(341, "Australia/Hobart");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_LHI = new ZoneInfoInternal(342, "Australia/LHI");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_LINDEMAN = new ZoneInfoInternal(343, "Australia/Lindeman");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_LORD_HOWE = new ZoneInfoInternal(344, "Australia/Lord_Howe");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_MELBOURNE = new ZoneInfoInternal(345, "Australia/Melbourne");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_NORTH = new ZoneInfoInternal(346, "Australia/North");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_NSW = new ZoneInfoInternal(347, "Australia/NSW");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_PERTH = new ZoneInfoInternal(348, "Australia/Perth");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_QUEENSLAND = new ZoneInfoInternal(349, "Australia/Queensland");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_SOUTH = new ZoneInfoInternal(350, "Australia/South");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_SYDNEY = new ZoneInfoInternal(351, "Australia/Sydney");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_TASMANIA = new ZoneInfoInternal(352, "Australia/Tasmania");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_VICTORIA = new ZoneInfoInternal(353, "Australia/Victoria");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_WEST = new ZoneInfoInternal(354, "Australia/West");
        public static readonly ZoneInfoInternal TZ_ID_AUSTRALIA_YANCOWINNA = new ZoneInfoInternal(355, "Australia/Yancowinna");
        public static readonly ZoneInfoInternal TZ_ID_BRAZIL_ACRE = new ZoneInfoInternal(356, "Brazil/Acre");
        public static readonly ZoneInfoInternal TZ_ID_BRAZIL_DENORONHA = new ZoneInfoInternal(357, "Brazil/DeNoronha");
        public static readonly ZoneInfoInternal TZ_ID_BRAZIL_EAST = new ZoneInfoInternal(358, "Brazil/East");
        public static readonly ZoneInfoInternal TZ_ID_BRAZIL_WEST = new ZoneInfoInternal(359, "Brazil/West");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_ATLANTIC = new ZoneInfoInternal(360, "Canada/Atlantic");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_CENTRAL = new ZoneInfoInternal(361, "Canada/Central");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_EAST_SASKATCHEWAN = new ZoneInfoInternal(362, "Canada/East-Saskatchewan");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_EASTERN = new ZoneInfoInternal(363, "Canada/Eastern");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_MOUNTAIN = new ZoneInfoInternal(364, "Canada/Mountain");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_NEWFOUNDLAND = new ZoneInfoInternal(365, "Canada/Newfoundland");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_PACIFIC = new ZoneInfoInternal(366, "Canada/Pacific");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_SASKATCHEWAN = new ZoneInfoInternal(367, "Canada/Saskatchewan");
        public static readonly ZoneInfoInternal TZ_ID_CANADA_YUKON = new ZoneInfoInternal(368, "Canada/Yukon");
        public static readonly ZoneInfoInternal TZ_ID_CET = new ZoneInfoInternal(369, "CET");
        public static readonly ZoneInfoInternal TZ_ID_CHILE_CONTINENTAL = new ZoneInfoInternal(370, "Chile/Continental");
        public static readonly ZoneInfoInternal TZ_ID_CHILE_EASTERISLAND = new ZoneInfoInternal(371, "Chile/EasterIsland");
        public static readonly ZoneInfoInternal TZ_ID_CST6CDT = new ZoneInfoInternal(372, "CST6CDT");
        public static readonly ZoneInfoInternal TZ_ID_CUBA = new ZoneInfoInternal(373, "Cuba");
        public static readonly ZoneInfoInternal TZ_ID_EET = new ZoneInfoInternal(374, "EET");
        public static readonly ZoneInfoInternal TZ_ID_EGYPT = new ZoneInfoInternal(375, "Egypt");
        public static readonly ZoneInfoInternal TZ_ID_EIRE = new ZoneInfoInternal(376, "Eire");
        public static readonly ZoneInfoInternal TZ_ID_EST = new ZoneInfoInternal(377, "EST");
        public static readonly ZoneInfoInternal TZ_ID_EST5EDT = new ZoneInfoInternal(378, "EST5EDT");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMT = new ZoneInfoInternal(379, "Etc/GMT");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW0 = new ZoneInfoInternal(380, "Etc/GMT+0");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW1 = new ZoneInfoInternal(381, "Etc/GMT+1");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW10 = new ZoneInfoInternal(382, "Etc/GMT+10");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW11 = new ZoneInfoInternal(383, "Etc/GMT+11");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW12 = new ZoneInfoInternal(384, "Etc/GMT+12");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW2 = new ZoneInfoInternal(385, "Etc/GMT+2");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW3 = new ZoneInfoInternal(386, "Etc/GMT+3");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW4 = new ZoneInfoInternal(387, "Etc/GMT+4");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW5 = new ZoneInfoInternal(388, "Etc/GMT+5");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW6 = new ZoneInfoInternal(389, "Etc/GMT+6");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW7 = new ZoneInfoInternal(390, "Etc/GMT+7");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW8 = new ZoneInfoInternal(391, "Etc/GMT+8");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTW9 = new ZoneInfoInternal(392, "Etc/GMT+9");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE0 = new ZoneInfoInternal(393, "Etc/GMT-0");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE1 = new ZoneInfoInternal(394, "Etc/GMT-1");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE10 = new ZoneInfoInternal(395, "Etc/GMT-10");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE11 = new ZoneInfoInternal(396, "Etc/GMT-11");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE12 = new ZoneInfoInternal(397, "Etc/GMT-12");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE13 = new ZoneInfoInternal(398, "Etc/GMT-13");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE14 = new ZoneInfoInternal(399, "Etc/GMT-14");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE2 = new ZoneInfoInternal(400, "Etc/GMT-2");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE3 = new ZoneInfoInternal(401, "Etc/GMT-3");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE4 = new ZoneInfoInternal(402, "Etc/GMT-4");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE5 = new ZoneInfoInternal(403, "Etc/GMT-5");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE6 = new ZoneInfoInternal(404, "Etc/GMT-6");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE7 = new ZoneInfoInternal(405, "Etc/GMT-7");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE8 = new ZoneInfoInternal(406, "Etc/GMT-8");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMTE9 = new ZoneInfoInternal(407, "Etc/GMT-9");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GMT0 = new ZoneInfoInternal(408, "Etc/GMT0");
        public static readonly ZoneInfoInternal TZ_ID_ETC_GREENWICH = new ZoneInfoInternal(409, "Etc/Greenwich");
        public static readonly ZoneInfoInternal TZ_ID_ETC_UCT = new ZoneInfoInternal(410, "Etc/UCT");
        public static readonly ZoneInfoInternal TZ_ID_ETC_UNIVERSAL = new ZoneInfoInternal(411, "Etc/Universal");
        public static readonly ZoneInfoInternal TZ_ID_ETC_UTC = new ZoneInfoInternal(412, "Etc/UTC");
        public static readonly ZoneInfoInternal TZ_ID_ETC_ZULU = new ZoneInfoInternal(413, "Etc/Zulu");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_AMSTERDAM = new ZoneInfoInternal(414, "Europe/Amsterdam");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ANDORRA = new ZoneInfoInternal(415, "Europe/Andorra");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ATHENS = new ZoneInfoInternal(416, "Europe/Athens");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BELFAST = new ZoneInfoInternal(417, "Europe/Belfast");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BELGRADE = new ZoneInfoInternal(418, "Europe/Belgrade");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BERLIN = new ZoneInfoInternal(419, "Europe/Berlin");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BRATISLAVA = new ZoneInfoInternal(420, "Europe/Bratislava");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BRUSSELS = new ZoneInfoInternal(421, "Europe/Brussels");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BUCHAREST = new ZoneInfoInternal(422, "Europe/Bucharest");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_BUDAPEST = new ZoneInfoInternal(423, "Europe/Budapest");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_CHISINAU = new ZoneInfoInternal(424, "Europe/Chisinau");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_COPENHAGEN = new ZoneInfoInternal(425, "Europe/Copenhagen");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_DUBLIN = new ZoneInfoInternal(426, "Europe/Dublin");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_GIBRALTAR = new ZoneInfoInternal(427, "Europe/Gibraltar");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_GUERNSEY = new ZoneInfoInternal(428, "Europe/Guernsey");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_HELSINKI = new ZoneInfoInternal(429, "Europe/Helsinki");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ISLE_OF_MAN = new ZoneInfoInternal(430, "Europe/Isle_of_Man");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ISTANBUL = new ZoneInfoInternal(431, "Europe/Istanbul");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_JERSEY = new ZoneInfoInternal(432, "Europe/Jersey");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_KALININGRAD = new ZoneInfoInternal(433, "Europe/Kaliningrad");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_KIEV = new ZoneInfoInternal(434, "Europe/Kiev");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_LISBON = new ZoneInfoInternal(435, "Europe/Lisbon");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_LJUBLJANA = new ZoneInfoInternal(436, "Europe/Ljubljana");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_LONDON = new ZoneInfoInternal(437, "Europe/London");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_LUXEMBOURG = new ZoneInfoInternal(438, "Europe/Luxembourg");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MADRID = new ZoneInfoInternal(439, "Europe/Madrid");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MALTA = new ZoneInfoInternal(440, "Europe/Malta");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MARIEHAMN = new ZoneInfoInternal(441, "Europe/Mariehamn");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MINSK = new ZoneInfoInternal(442, "Europe/Minsk");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MONACO = new ZoneInfoInternal(443, "Europe/Monaco");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_MOSCOW = new ZoneInfoInternal(444, "Europe/Moscow");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_NICOSIA = new ZoneInfoInternal(445, "Europe/Nicosia");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_OSLO = new ZoneInfoInternal(446, "Europe/Oslo");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_PARIS = new ZoneInfoInternal(447, "Europe/Paris");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_PODGORICA = new ZoneInfoInternal(448, "Europe/Podgorica");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_PRAGUE = new ZoneInfoInternal(449, "Europe/Prague");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_RIGA = new ZoneInfoInternal(450, "Europe/Riga");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ROME = new ZoneInfoInternal(451, "Europe/Rome");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SAMARA = new ZoneInfoInternal(452, "Europe/Samara");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SAN_MARINO = new ZoneInfoInternal(453, "Europe/San_Marino");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SARAJEVO = new ZoneInfoInternal(454, "Europe/Sarajevo");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SIMFEROPOL = new ZoneInfoInternal(455, "Europe/Simferopol");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SKOPJE = new ZoneInfoInternal(456, "Europe/Skopje");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_SOFIA = new ZoneInfoInternal(457, "Europe/Sofia");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_STOCKHOLM = new ZoneInfoInternal(458, "Europe/Stockholm");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_TALLINN = new ZoneInfoInternal(459, "Europe/Tallinn");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_TIRANE = new ZoneInfoInternal(460, "Europe/Tirane");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_TIRASPOL = new ZoneInfoInternal(461, "Europe/Tiraspol");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_UZHGOROD = new ZoneInfoInternal(462, "Europe/Uzhgorod");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_VADUZ = new ZoneInfoInternal(463, "Europe/Vaduz");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_VATICAN = new ZoneInfoInternal(464, "Europe/Vatican");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_VIENNA = new ZoneInfoInternal(465, "Europe/Vienna");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_VILNIUS = new ZoneInfoInternal(466, "Europe/Vilnius");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_VOLGOGRAD = new ZoneInfoInternal(467, "Europe/Volgograd");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_WARSAW = new ZoneInfoInternal(468, "Europe/Warsaw");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ZAGREB = new ZoneInfoInternal(469, "Europe/Zagreb");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ZAPOROZHYE = new ZoneInfoInternal(470, "Europe/Zaporozhye");
        public static readonly ZoneInfoInternal TZ_ID_EUROPE_ZURICH = new ZoneInfoInternal(471, "Europe/Zurich");
        public static readonly ZoneInfoInternal TZ_ID_GB = new ZoneInfoInternal(472, "GB");
        public static readonly ZoneInfoInternal TZ_ID_GB_EIRE = new ZoneInfoInternal(473, "GB-Eire");
        public static readonly ZoneInfoInternal TZ_ID_GMT = new ZoneInfoInternal(474, "GMT");
        public static readonly ZoneInfoInternal TZ_ID_GMTW0 = new ZoneInfoInternal(475, "GMT+0");
        public static readonly ZoneInfoInternal TZ_ID_GMTE0 = new ZoneInfoInternal(476, "GMT-0");
        public static readonly ZoneInfoInternal TZ_ID_GMT0 = new ZoneInfoInternal(477, "GMT0");
        public static readonly ZoneInfoInternal TZ_ID_GREENWICH = new ZoneInfoInternal(478, "Greenwich");
        public static readonly ZoneInfoInternal TZ_ID_HONGKONG = new ZoneInfoInternal(479, "Hongkong");
        public static readonly ZoneInfoInternal TZ_ID_HST = new ZoneInfoInternal(480, "HST");
        public static readonly ZoneInfoInternal TZ_ID_ICELAND = new ZoneInfoInternal(481, "Iceland");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_ANTANANARIVO = new ZoneInfoInternal(482, "Indian/Antananarivo");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_CHAGOS = new ZoneInfoInternal(483, "Indian/Chagos");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_CHRISTMAS = new ZoneInfoInternal(484, "Indian/Christmas");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_COCOS = new ZoneInfoInternal(485, "Indian/Cocos");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_COMORO = new ZoneInfoInternal(486, "Indian/Comoro");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_KERGUELEN = new ZoneInfoInternal(487, "Indian/Kerguelen");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_MAHE = new ZoneInfoInternal(488, "Indian/Mahe");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_MALDIVES = new ZoneInfoInternal(489, "Indian/Maldives");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_MAURITIUS = new ZoneInfoInternal(490, "Indian/Mauritius");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_MAYOTTE = new ZoneInfoInternal(491, "Indian/Mayotte");
        public static readonly ZoneInfoInternal TZ_ID_INDIAN_REUNION = new ZoneInfoInternal(492, "Indian/Reunion");
        public static readonly ZoneInfoInternal TZ_ID_IRAN = new ZoneInfoInternal(493, "Iran");
        public static readonly ZoneInfoInternal TZ_ID_ISRAEL = new ZoneInfoInternal(494, "Israel");
        public static readonly ZoneInfoInternal TZ_ID_JAMAICA = new ZoneInfoInternal(495, "Jamaica");
        public static readonly ZoneInfoInternal TZ_ID_JAPAN = new ZoneInfoInternal(496, "Japan");
        public static readonly ZoneInfoInternal TZ_ID_KWAJALEIN = new ZoneInfoInternal(497, "Kwajalein");
        public static readonly ZoneInfoInternal TZ_ID_LIBYA = new ZoneInfoInternal(498, "Libya");
        public static readonly ZoneInfoInternal TZ_ID_MET = new ZoneInfoInternal(499, "MET");
        public static readonly ZoneInfoInternal TZ_ID_MEXICO_BAJANORTE = new ZoneInfoInternal(500, "Mexico/BajaNorte");
        public static readonly ZoneInfoInternal TZ_ID_MEXICO_BAJASUR = new ZoneInfoInternal(501, "Mexico/BajaSur");
        public static readonly ZoneInfoInternal TZ_ID_MEXICO_GENERAL = new ZoneInfoInternal(502, "Mexico/General");
        public static readonly ZoneInfoInternal TZ_ID_MIDEAST_RIYADH87 = new ZoneInfoInternal(503, "Mideast/Riyadh87");
        public static readonly ZoneInfoInternal TZ_ID_MIDEAST_RIYADH88 = new ZoneInfoInternal(504, "Mideast/Riyadh88");
        public static readonly ZoneInfoInternal TZ_ID_MIDEAST_RIYADH89 = new ZoneInfoInternal(505, "Mideast/Riyadh89");
        public static readonly ZoneInfoInternal TZ_ID_MST = new ZoneInfoInternal(506, "MST");
        public static readonly ZoneInfoInternal TZ_ID_MST7MDT = new ZoneInfoInternal(507, "MST7MDT");
        public static readonly ZoneInfoInternal TZ_ID_NAVAJO = new ZoneInfoInternal(508, "Navajo");
        public static readonly ZoneInfoInternal TZ_ID_NZ = new ZoneInfoInternal(509, "NZ");
        public static readonly ZoneInfoInternal TZ_ID_NZ_CHAT = new ZoneInfoInternal(510, "NZ-CHAT");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_APIA = new ZoneInfoInternal(511, "Pacific/Apia");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_AUCKLAND = new ZoneInfoInternal(512, "Pacific/Auckland");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_CHATHAM = new ZoneInfoInternal(513, "Pacific/Chatham");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_CHUUK = new ZoneInfoInternal(514, "Pacific/Chuuk");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_EASTER = new ZoneInfoInternal(515, "Pacific/Easter");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_EFATE = new ZoneInfoInternal(516, "Pacific/Efate");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_ENDERBURY = new ZoneInfoInternal(517, "Pacific/Enderbury");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_FAKAOFO = new ZoneInfoInternal(518, "Pacific/Fakaofo");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_FIJI = new ZoneInfoInternal(519, "Pacific/Fiji");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_FUNAFUTI = new ZoneInfoInternal(520, "Pacific/Funafuti");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_GALAPAGOS = new ZoneInfoInternal(521, "Pacific/Galapagos");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_GAMBIER = new ZoneInfoInternal(522, "Pacific/Gambier");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_GUADALCANAL = new ZoneInfoInternal(523, "Pacific/Guadalcanal");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_GUAM = new ZoneInfoInternal(524, "Pacific/Guam");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_HONOLULU = new ZoneInfoInternal(525, "Pacific/Honolulu");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_JOHNSTON = new ZoneInfoInternal(526, "Pacific/Johnston");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_KIRITIMATI = new ZoneInfoInternal(527, "Pacific/Kiritimati");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_KOSRAE = new ZoneInfoInternal(528, "Pacific/Kosrae");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_KWAJALEIN = new ZoneInfoInternal(529, "Pacific/Kwajalein");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_MAJURO = new ZoneInfoInternal(530, "Pacific/Majuro");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_MARQUESAS = new ZoneInfoInternal(531, "Pacific/Marquesas");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_MIDWAY = new ZoneInfoInternal(532, "Pacific/Midway");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_NAURU = new ZoneInfoInternal(533, "Pacific/Nauru");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_NIUE = new ZoneInfoInternal(534, "Pacific/Niue");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_NORFOLK = new ZoneInfoInternal(535, "Pacific/Norfolk");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_NOUMEA = new ZoneInfoInternal(536, "Pacific/Noumea");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_PAGO_PAGO = new ZoneInfoInternal(537, "Pacific/Pago_Pago");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_PALAU = new ZoneInfoInternal(538, "Pacific/Palau");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_PITCAIRN = new ZoneInfoInternal(539, "Pacific/Pitcairn");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_POHNPEI = new ZoneInfoInternal(540, "Pacific/Pohnpei");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_PONAPE = new ZoneInfoInternal(541, "Pacific/Ponape");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_PORT_MORESBY = new ZoneInfoInternal(542, "Pacific/Port_Moresby");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_RAROTONGA = new ZoneInfoInternal(543, "Pacific/Rarotonga");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_SAIPAN = new ZoneInfoInternal(544, "Pacific/Saipan");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_SAMOA = new ZoneInfoInternal(545, "Pacific/Samoa");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_TAHITI = new ZoneInfoInternal(546, "Pacific/Tahiti");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_TARAWA = new ZoneInfoInternal(547, "Pacific/Tarawa");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_TONGATAPU = new ZoneInfoInternal(548, "Pacific/Tongatapu");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_TRUK = new ZoneInfoInternal(549, "Pacific/Truk");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_WAKE = new ZoneInfoInternal(550, "Pacific/Wake");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_WALLIS = new ZoneInfoInternal(551, "Pacific/Wallis");
        public static readonly ZoneInfoInternal TZ_ID_PACIFIC_YAP = new ZoneInfoInternal(552, "Pacific/Yap");
        public static readonly ZoneInfoInternal TZ_ID_POLAND = new ZoneInfoInternal(553, "Poland");
        public static readonly ZoneInfoInternal TZ_ID_PORTUGAL = new ZoneInfoInternal(554, "Portugal");
        public static readonly ZoneInfoInternal TZ_ID_PRC = new ZoneInfoInternal(555, "PRC");
        public static readonly ZoneInfoInternal TZ_ID_PST8PDT = new ZoneInfoInternal(556, "PST8PDT");
        public static readonly ZoneInfoInternal TZ_ID_ROC = new ZoneInfoInternal(557, "ROC");
        public static readonly ZoneInfoInternal TZ_ID_ROK = new ZoneInfoInternal(558, "ROK");
        public static readonly ZoneInfoInternal TZ_ID_SINGAPORE = new ZoneInfoInternal(559, "Singapore");
        public static readonly ZoneInfoInternal TZ_ID_TURKEY = new ZoneInfoInternal(560, "Turkey");
        public static readonly ZoneInfoInternal TZ_ID_UCT = new ZoneInfoInternal(561, "UCT");
        public static readonly ZoneInfoInternal TZ_ID_UNIVERSAL = new ZoneInfoInternal(562, "Universal");
        public static readonly ZoneInfoInternal TZ_ID_US_ALASKA = new ZoneInfoInternal(563, "US/Alaska");
        public static readonly ZoneInfoInternal TZ_ID_US_ALEUTIAN = new ZoneInfoInternal(564, "US/Aleutian");
        public static readonly ZoneInfoInternal TZ_ID_US_ARIZONA = new ZoneInfoInternal(565, "US/Arizona");
        public static readonly ZoneInfoInternal TZ_ID_US_CENTRAL = new ZoneInfoInternal(566, "US/Central");
        public static readonly ZoneInfoInternal TZ_ID_US_EAST_INDIANA = new ZoneInfoInternal(567, "US/East-Indiana");
        public static readonly ZoneInfoInternal TZ_ID_US_EASTERN = new ZoneInfoInternal(568, "US/Eastern");
        public static readonly ZoneInfoInternal TZ_ID_US_HAWAII = new ZoneInfoInternal(569, "US/Hawaii");
        public static readonly ZoneInfoInternal TZ_ID_US_INDIANA_STARKE = new ZoneInfoInternal(570, "US/Indiana-Starke");
        public static readonly ZoneInfoInternal TZ_ID_US_MICHIGAN = new ZoneInfoInternal(571, "US/Michigan");
        public static readonly ZoneInfoInternal TZ_ID_US_MOUNTAIN = new ZoneInfoInternal(572, "US/Mountain");
        public static readonly ZoneInfoInternal TZ_ID_US_PACIFIC = new ZoneInfoInternal(573, "US/Pacific");
        public static readonly ZoneInfoInternal TZ_ID_US_PACIFIC_NEW = new ZoneInfoInternal(574, "US/Pacific-New");
        public static readonly ZoneInfoInternal TZ_ID_US_SAMOA = new ZoneInfoInternal(575, "US/Samoa");
        public static readonly ZoneInfoInternal TZ_ID_UTC = new ZoneInfoInternal(576, "UTC");
        public static readonly ZoneInfoInternal TZ_ID_W_SU = new ZoneInfoInternal(577, "W-SU");
        public static readonly ZoneInfoInternal TZ_ID_WET = new ZoneInfoInternal(578, "WET");
        public static readonly ZoneInfoInternal TZ_ID_ZULU = new ZoneInfoInternal(579, "Zulu");
        public static readonly ZoneInfoInternal TZ_ID_MAX = new ZoneInfoInternal(580, "TZ_ID_MAX");
        public static readonly ZoneInfoInternal TZ_ID_DEFAULT = new ZoneInfoInternal(580, "TZ_ID_DEFAULT");
        public static readonly ZoneInfoInternal TZ_ID_OFFSET = new ZoneInfoInternal(581, "TZ_ID_OFFSET");
    

        public class ZoneInfoInternal {
            public int id;
            public string name;

            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public ZoneInfoInternal(int id, string name) {
                this.id = id;
                this.name = name;
            }
        }
    
}
}
