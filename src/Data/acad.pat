;; acad.pat: the hatch patterns that TCanvasWin loads by name (DOTS, CROSS, AR-CONC, AR-SAND), in plain AutoCAD .pat form.
;; A header is *NAME,description; each line after it: angle, x-origin, y-origin, delta-x, delta-y[, dash, ...].
*DOTS,Dots
0, 0,0, .0625,.125, 0,-.125
*CROSS,Small crosses
0, 0,0, .25,.25, .125,-.375
90, .0625,-.0625, .25,.25, .125,-.375
*AR-CONC,Concrete
45, 0,0, .5,.75, .1875,-.8125
135, .25,0, .5,.75, .125,-.875
0, .125,.3125, .375,.625, 0,-.5
*AR-SAND,Sand
37.5, 0,0, .09,.1875, 0,-.25
7.5, .03,.06, .13,.2125, 0,-.3
-32.5, .06,.12, .11,.2375, 0,-.35
