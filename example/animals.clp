; The example's rules: every animal that barks is a dog, and every dog is a mammal.

(deffacts animals
   (barks rex)
   (barks fido)
   (meows tom))

(defrule dog
   (barks ?name)
   =>
   (assert (dog ?name)))

(defrule mammal
   (dog ?name)
   =>
   (assert (mammal ?name)))
